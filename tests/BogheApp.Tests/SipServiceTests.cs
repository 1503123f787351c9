/*
 * Drives the shared SipService through its one-call rule. A second call is refused while the first
 * is connected and DTMF goes on that first call. After the hang-up, DTMF and a second hang-up both
 * fail, which leaves no call up.
 */
using BogheApp.Services.Impl;
using BogheCore.Services;
using Xunit;

namespace BogheApp.Tests
{
    public class SipServiceTests
    {
        [Fact]
        public void DtmfGoesOnTheCallThatIsUpOnly()
        {
            ISipService sipService = Win32ServiceManager.SharedManager.SipService;
            Assert.True(sipService.MakeCall("sip:10086@ims.example", false));
            Assert.False(sipService.MakeCall("sip:10010@ims.example", true));
            Assert.True(sipService.SendDTMF(11));
            Assert.True(sipService.HangUp());
            Assert.False(sipService.SendDTMF(1));
            Assert.False(sipService.HangUp());
        }
    }
}
