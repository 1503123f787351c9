/*
 * Checks GetValidSipUri. A bare number gets the ImsDomain setting, which the test configuration
 * must set to ims.example. A sip: URI passes unchanged, and a space or an @ gives null.
 */
using BogheCore.Utils;
using Xunit;

namespace BogheApp.Tests
{
    public class UriUtilsTests
    {
        [Theory]
        [InlineData("10086", "sip:10086@ims.example")]
        [InlineData("sip:alice@other.example", "sip:alice@other.example")]
        [InlineData("100 86", null)]
        [InlineData("bob@other.example", null)]
        public void MakesASipUriOrNone(string strText, string strExpected)
        {
            Assert.Equal(strExpected, UriUtils.GetValidSipUri(strText));
        }
    }
}
