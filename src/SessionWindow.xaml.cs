using System;
using System.Windows;
using BogheApp.Screens;
using BogheApp.Services.Impl;
using BogheCore.Services;

namespace BogheApp
{
    /// <summary>
    /// The window of one call: it starts the call, sends the dial pad's keys on it and hangs it up
    /// when it closes.
    /// </summary>
    public partial class SessionWindow : Window
    {
        public SessionWindowDialPannel m_DialPannel;

        private readonly ISipService sipService = Win32ServiceManager.SharedManager.SipService;
        private readonly ISoundService soundService = Win32ServiceManager.SharedManager.SoundService;

        // False when the SIP service refused the call, so that this window neither sends on nor
        // hangs up a call that another window holds.
        private readonly bool m_bCallUp;

        public SessionWindow(string strNumber, string strSipUri, bool bVideo)
        {
            InitializeComponent();
            labelNumber.Content = strNumber;
            m_bCallUp = sipService.MakeCall(strSipUri, bVideo);
            labelState.Content = (bVideo ? "视频通话" : "语音通话") + (m_bCallUp ? "" : " - 呼叫失败");
        }

        public void OnKeyEnter(int iCode, string strText)
        {
            if (m_bCallUp) sipService.SendDTMF(iCode);
            soundService.PlayDTMF(iCode);
        }

        private void btn_dialPannel_Click(object sender, RoutedEventArgs e)
        {
            if (m_DialPannel == null)
            {
                m_DialPannel = new SessionWindowDialPannel();
                m_DialPannel.m_SessionWindow = this;
            }
            m_DialPannel.ShowPannel();
        }

        private void btn_hangUp_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnClosed(object sender, EventArgs e)
        {
            if (m_bCallUp) sipService.HangUp();
            if (m_DialPannel != null) m_DialPannel.Close();
        }
    }
}
