/*
 * A dial pad: on-screen buttons and typed keys both go through onKeyPhone, which plays a DTMF tone
 * for each digit, star or pound, and for button presses also puts the character into the number
 * box at the caret. The constructor takes its services from the shared service manager, and the
 * sound service must be set before any key is handled. The audio and video call buttons turn the
 * typed text into a SIP URI and pass both to the media action handler only when neither is empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BogheControls;
using BogheApp.Services.Impl;
using BogheCore.Services;
using BogheCore.Utils;
using BogheCore;
using System.Windows.Threading;
namespace BogheApp.Screens
{
	/// <summary>
	/// ScreenCall.xaml 的互动逻辑
	/// </summary>
	public partial class ScreenCall : BaseScreen
	{
		private readonly IContactService contactService;
		private readonly ISipService sipService;
		private readonly ISoundService soundService;
        
		public override string BaseScreenTitle
		{
		    get
		    {
		        return "拨号";
		    }
		}


		public override int BaseScreenType
		{
		    get
		    {
		    	return 512;
		    }
		}
        
        public override void BeforeLoading()
        {
        }
        
		public override void AfterLoading()
		{

        }
		
		public override void BeforeUnLoading()
		{
		}
		
		public override void AfterUnLoading()
		{
		}
	
		
		public ScreenCall()
		{
			this.InitializeComponent();
			this.contactService = Win32ServiceManager.SharedManager.ContactService;
			this.sipService = Win32ServiceManager.SharedManager.SipService;
			m_phoneNumber.Text = "";
			this.soundService = Win32ServiceManager.SharedManager.SoundService;
		}
		
		private void BaseScreen_Loaded(object sender, RoutedEventArgs e)
		{
	        // Focus goes to the number box on load, so typing lands there without a click.
	        m_phoneNumber.Focus();
            m_phoneNumber.Cursor = null;
		}

		private void btn_call1_Click(object sender, RoutedEventArgs e)
		{
            onKeyPhone("1", true);
		}

		private void btn_call2_Click(object sender, RoutedEventArgs e)
		{
            onKeyPhone("2", true);
		}

		private void btn_call3_Click(object sender, RoutedEventArgs e)
		{
            onKeyPhone("3", true);
		}

		private void btn_call4_Click(object sender, RoutedEventArgs e)
		{
            onKeyPhone("4", true);
		}

		private void btn_call5_Click(object sender, RoutedEventArgs e)
		{
            onKeyPhone("5", true);
		}

		private void btn_call6_Click(object sender, RoutedEventArgs e)
		{
            onKeyPhone("6", true);
		}

		private void btn_call7_Click(object sender, RoutedEventArgs e)
		{
            onKeyPhone("7", true);
		}

		private void btn_call8_Click(object sender, RoutedEventArgs e)
		{
            onKeyPhone("8", true);
		}

		private void btn_call9_Click(object sender, RoutedEventArgs e)
		{
            onKeyPhone("9", true);
		}

		private void btn_star_Click(object sender, RoutedEventArgs e)
		{
            onKeyPhone("*", true);
		}

		private void btn_call0_Click(object sender, RoutedEventArgs e)
		{
            onKeyPhone("0", true);
		}

		private void btn_sp_Click(object sender, RoutedEventArgs e)
		{
            onKeyPhone("#", true);
		}
        
        /// <summary>
        /// bAddChar is true for on-screen buttons, which must insert the character themselves, and
        /// false for keyboard input, where the text box inserts it. For example, with text "123"
        /// and the caret at 1, pressing 5 gives "1523" and moves the caret to 2.
        /// </summary>
        private void onKeyPhone(string strNumber, bool bAddChar)
        {
            if (bAddChar)
            {
                int nPos = m_phoneNumber.SelectionStart;
                m_phoneNumber.Text = m_phoneNumber.Text.Substring(0, m_phoneNumber.SelectionStart) + strNumber + m_phoneNumber.Text.Substring(m_phoneNumber.SelectionStart);
                // Assigning Text moves the caret, so the position saved before the edit is
                // restored one step further on.
                m_phoneNumber.SelectionStart = nPos + 1;
                m_phoneNumber.Focus();
            }

            // Digits parse to their own tone, so "7" plays tone 7. Any other string would make
            // Int32.Parse throw.
            if (strNumber == "*") strNumber = "10";
            if (strNumber == "#") strNumber = "11";
            soundService.PlayDTMF(Int32.Parse(strNumber));
        }

		private void btn_audiocall_Click(object sender, RoutedEventArgs e)
		{
            if (!string.IsNullOrEmpty(m_phoneNumber.Text))
            {
                string strSipUri = UriUtils.GetValidSipUri(m_phoneNumber.Text);

                // If no valid SIP URI can be built from the text, the click does nothing.
                if (!string.IsNullOrEmpty(strSipUri))
                {
                    MediaActionHanler.MakeAudioCall(m_phoneNumber.Text, strSipUri);
                }
            }
		}

		private void btn_videocall_Click(object sender, RoutedEventArgs e)
		{
            if (!string.IsNullOrEmpty(m_phoneNumber.Text))
            {
                string strSipUri = UriUtils.GetValidSipUri(m_phoneNumber.Text);

                if (!string.IsNullOrEmpty(strSipUri))
                {
                    MediaActionHanler.MakeVideoCall(m_phoneNumber.Text, strSipUri);
                }
            }
		}

		private void btn_clear_Click(object sender, RoutedEventArgs e)
		{
            // The empty check keeps Substring from being asked for length -1. Otherwise the last
            // character is removed, whatever the caret position.
            if (m_phoneNumber.Text == "") return;
            m_phoneNumber.Text = m_phoneNumber.Text.Substring(0, m_phoneNumber.Text.Length - 1);
		}
		
		private void onKeyDown(object sender, KeyEventArgs e)
		{
			string strKey = e.Key.ToString();
			// Shift with 8 or 3 types * or #, whose tones are 10 and 11.
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D8) strKey = "*";
			if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.D3) strKey = "#";
			// Only top-row digits match here. Numpad keys fall to the last branch and are blocked,
			// and the modifier check must equal Shift exactly.
			if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (strKey == "*") || (strKey == "#"))
			{
                // Key.D0 to Key.D9 print as "D0" to "D9", so their last character is the bare digit
                // for the tone lookup, as it is for * and #.
                strKey = strKey.Substring(strKey.Length - 1);
                onKeyPhone(strKey, false);
				// Leaving Handled false lets the text box insert the typed character itself. That
				// is why onKeyPhone is called with false here.
				e.Handled = false;
            }
            else if (e.Key == Key.Back)
            {
                // Backspace reaches the box and plays no tone. All other keys, letters included,
                // are swallowed below.
                e.Handled = false;
            }
            else e.Handled = true;
        }
		
		void button1_Click(object sender, RoutedEventArgs e)
		{
		}
		
		private void imageClear_MouseUp(object sender, RoutedEventArgs e)
		{
			// Unlike the clear button, this empties the whole number at once.
			m_phoneNumber.Text = "";
		}
	}
}
