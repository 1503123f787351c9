namespace BogheCore.Services
{
    /// <summary>
    /// One call at a time: a call starts only when none is up, and DTMF and the hang-up go to the
    /// call that is up.
    /// </summary>
    public interface ISipService
    {
        bool MakeCall(string strSipUri, bool bVideo);

        /// <summary>
        /// Codes 0-9 are the digits, 10 is * and 11 is #.
        /// </summary>
        bool SendDTMF(int iCode);

        bool HangUp();
    }
}
