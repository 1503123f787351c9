using Xunit;

namespace BogheApp.Tests
{
    // Needs LANG=zh_CN.GBK, so that Encoding.Default is GBK as on a Chinese Windows.
    public class CNSpellTranslatorTests
    {
        [Theory]
        [InlineData("中国学", "ZGX")]
        [InlineData("abc1", "ABC1")]
        [InlineData("亍", "?")]
        public void GivesTheInitialOfEachCharacter(string strText, string strExpected)
        {
            Assert.Equal(strExpected, CNSpellTranslator.GetSpellCode(strText));
        }
    }
}
