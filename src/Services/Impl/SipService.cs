/*
 * Holds one SipCall. MakeCall replaces it only when it is null or no longer connected. SendDTMF
 * and HangUp act on it and give false while there is none.
 */
using BogheCore.Services;
using SipStack;

namespace BogheApp.Services.Impl
{
    public class SipService : ISipService
    {
        private SipCall m_Call;

        public bool MakeCall(string strSipUri, bool bVideo)
        {
            if (m_Call != null && m_Call.IsConnected) return false;
            m_Call = new SipCall(strSipUri, bVideo);
            return m_Call.Connect();
        }

        public bool SendDTMF(int iCode)
        {
            return m_Call != null && m_Call.SendDTMF(iCode);
        }

        public bool HangUp()
        {
            return m_Call != null && m_Call.HangUp();
        }
    }
}
