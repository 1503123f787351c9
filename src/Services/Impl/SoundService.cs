/*
 * Plays the tone of a dial-pad key from the program's resources. Codes 0-9 pick the digit sounds,
 * 10 the star and 11 the pound sound. Any other code, negatives included, returns without playing
 * anything.
 */
using System.IO;
using System.Media;
using BogheApp.Properties;
using BogheCore.Services;

namespace BogheApp.Services.Impl
{
    public class SoundService : ISoundService
    {
        public void PlayDTMF(int iCode)
        {
            Stream stream;
            switch (iCode)
            {
                case 0: stream = Resources.dtmf_0; break;
                case 1: stream = Resources.dtmf_1; break;
                case 2: stream = Resources.dtmf_2; break;
                case 3: stream = Resources.dtmf_3; break;
                case 4: stream = Resources.dtmf_4; break;
                case 5: stream = Resources.dtmf_5; break;
                case 6: stream = Resources.dtmf_6; break;
                case 7: stream = Resources.dtmf_7; break;
                case 8: stream = Resources.dtmf_8; break;
                case 9: stream = Resources.dtmf_9; break;
                case 10: stream = Resources.dtmf_star; break;
                case 11: stream = Resources.dtmf_pound; break;
                default: return;
            }
            // SoundPlayer.Play plays on a thread of its own, so this returns without waiting for
            // the tone to end.
            new SoundPlayer(stream).Play();
        }
    }
}
