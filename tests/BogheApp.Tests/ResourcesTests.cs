/*
 * Checks that each of the twelve DTMF sounds that SoundService can play begins with a wave-file
 * header.
 */
using System.IO;
using System.Text;
using BogheApp.Properties;
using Xunit;

namespace BogheApp.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void ServesTheTwelveDtmfSoundsAsWaves()
        {
            Stream[] sounds = { Resources.dtmf_0, Resources.dtmf_1, Resources.dtmf_2, Resources.dtmf_3, Resources.dtmf_4, Resources.dtmf_5,
                Resources.dtmf_6, Resources.dtmf_7, Resources.dtmf_8, Resources.dtmf_9, Resources.dtmf_star, Resources.dtmf_pound };
            foreach (Stream sound in sounds)
            {
                // A RIFF file starts with "RIFF", then a four-byte size, then its form type
                // ("WAVE" for a wave file). So bytes 0-3 and 8-11 are checked and the size in 4-7
                // is skipped.
                byte[] head = new byte[12];
                Assert.Equal(12, sound.Read(head, 0, 12));
                Assert.Equal("RIFF", Encoding.ASCII.GetString(head, 0, 4));
                Assert.Equal("WAVE", Encoding.ASCII.GetString(head, 8, 4));
            }
        }
    }
}
