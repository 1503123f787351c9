// Stand-in for the SIP stack and the network behind it, which can't be had here. It sends
// nothing over a network: it keeps the state of the one call it is told about (connected or not,
// to whom, audio or video) and answers from that state.
using System.Diagnostics;

namespace SipStack
{
    public class SipCall
    {
        private readonly string m_strRemoteUri;
        private readonly bool m_bVideo;

        public bool IsConnected { get; private set; }

        public SipCall(string strRemoteUri, bool bVideo)
        {
            m_strRemoteUri = strRemoteUri;
            m_bVideo = bVideo;
        }

        public bool Connect()
        {
            IsConnected = true;
            Trace.WriteLine((m_bVideo ? "video" : "audio") + " call to " + m_strRemoteUri + " connected");
            return true;
        }

        /// <summary>
        /// Codes 0-9 are the digits, 10 is * and 11 is #; none goes through once the call is down.
        /// </summary>
        public bool SendDTMF(int iCode)
        {
            if (!IsConnected || iCode < 0 || iCode > 11) return false;
            Trace.WriteLine("DTMF " + iCode + " to " + m_strRemoteUri);
            return true;
        }

        public bool HangUp()
        {
            if (!IsConnected) return false;
            IsConnected = false;
            Trace.WriteLine("call to " + m_strRemoteUri + " hung up");
            return true;
        }
    }
}
