namespace BogheApp
{
    /// <summary>
    /// Starts the calls that the dial screen asks for, each in a call window of its own.
    /// </summary>
    public static class MediaActionHanler
    {
        public static void MakeAudioCall(string strNumber, string strSipUri)
        {
            new SessionWindow(strNumber, strSipUri, false).Show();
        }

        public static void MakeVideoCall(string strNumber, string strSipUri)
        {
            new SessionWindow(strNumber, strSipUri, true).Show();
        }
    }
}
