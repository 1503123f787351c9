/*
 * Keypad window that forwards each pressed key to an owning SessionWindow and appends the key's
 * character to the m_phoneNumber text box. The owner must set m_SessionWindow before any key click
 * or close, since both handlers dereference it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BogheApp.Screens
{
    /// <summary>
    /// Interaction logic for SessionWindowDialPannel.xaml
    /// </summary>
    public partial class SessionWindowDialPannel : Window
    {
        /// <summary>
        /// Assigned by the owner after construction; the constructor leaves it null.
        /// </summary>
        public SessionWindow m_SessionWindow;

        public SessionWindowDialPannel()
        {
            InitializeComponent();
        }

        public void ShowPannel()
        {
            Show();
            // Activate brings the pannel to the front even if it was already visible.
            Activate();
        }

        void OnKeyEnter(int iCode, string strText)
        {
            // The session receives only the numeric code, with an empty text; the typed character
            // is shown locally afterwards.
            m_SessionWindow.OnKeyEnter(iCode, "");
            m_phoneNumber.Text += strText;
        }

        private void btn_call1_Click(object sender, RoutedEventArgs e)
        {
            OnKeyEnter(1, "1");
        }

        private void btn_call2_Click(object sender, RoutedEventArgs e)
        {
            OnKeyEnter(2, "2");
        }

        private void btn_call3_Click(object sender, RoutedEventArgs e)
        {
            OnKeyEnter(3, "3");
        }

        private void btn_call4_Click(object sender, RoutedEventArgs e)
        {
            OnKeyEnter(4, "4");
        }

        private void btn_call5_Click(object sender, RoutedEventArgs e)
        {
            OnKeyEnter(5, "5");
        }

        private void btn_call6_Click(object sender, RoutedEventArgs e)
        {
            OnKeyEnter(6, "6");
        }

        private void btn_call7_Click(object sender, RoutedEventArgs e)
        {
            OnKeyEnter(7, "7");
        }

        private void btn_call8_Click(object sender, RoutedEventArgs e)
        {
            OnKeyEnter(8, "8");
        }

        private void btn_call9_Click(object sender, RoutedEventArgs e)
        {
            OnKeyEnter(9, "9");
        }

        private void btn_star_Click(object sender, RoutedEventArgs e)
        {
            // Star and hash take codes 10 and 11, after the digit codes 0 to 9.
            OnKeyEnter(10, "*");
        }

        private void btn_call0_Click(object sender, RoutedEventArgs e)
        {
            OnKeyEnter(0, "0");
        }

        private void btn_sp_Click(object sender, RoutedEventArgs e)
        {
            OnKeyEnter(11, "#");
        }

        private void OnClosed(object sender, EventArgs e)
        {
            // Clears the owner's back-reference so it no longer points at this closed window.
            m_SessionWindow.m_DialPannel = null;
        }
    }
}
