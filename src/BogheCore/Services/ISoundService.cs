namespace BogheCore.Services
{
    public interface ISoundService
    {
        /// <summary>
        /// Plays the tone of a key: 0-9 for the digits, 10 for * and 11 for #.
        /// </summary>
        void PlayDTMF(int iCode);
    }
}
