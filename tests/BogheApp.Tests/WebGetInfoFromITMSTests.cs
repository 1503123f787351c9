using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ItmsServer;
using Xunit;

namespace BogheApp.Tests
{
    public class ItmsServerFixture : IDisposable
    {
        /// <summary>
        /// XElement.Load throws if itms.xml is missing from the test output folder, and that fails
        /// every test of the class.
        /// </summary>
        public readonly Server Server = new Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "itms.xml"));

        public ItmsServerFixture()
        {
            Server.Start();
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    // Runs against the ITMS stand-in and its itms.xml, on appacs.ims.example:8080, which the hosts
    // file points at this machine.
    public class WebGetInfoFromITMSTests : IClassFixture<ItmsServerFixture>
    {
        // The account of itms.xml: its password holds the characters that XML escapes.
        private const string UserId = "test01";
        private const string Password = "pa&ss<01";

        private readonly Server server;

        public WebGetInfoFromITMSTests(ItmsServerFixture fixture)
        {
            server = fixture.Server;
        }

        /// <summary>
        /// The lock matches the server's, whose listener thread adds reports. ToArray copies them
        /// before the lock is let go.
        /// </summary>
        private Dictionary<string, string>[] Reports(string strKind)
        {
            lock (server.Reports)
                return server.Reports.Where(r => r["Kind"] == strKind).ToArray();
        }

        // UpdateTrafficToServer posts from a thread of its own.
        private Dictionary<string, string> WaitForStatistics(int iCount)
        {
            // Polls every 50 ms, up to 100 times (about 5 seconds). The assert then fails if too
            // few or too many records have come.
            for (int i = 0; i < 100 && Reports("STATISTICS").Length < iCount; i++)
                Thread.Sleep(50);
            Assert.Equal(iCount, Reports("STATISTICS").Length);
            return Reports("STATISTICS").Last();
        }

        [Fact]
        public void CheckAuthSignsInAndTakesTheSipSettings()
        {
            WebGetInfoFromITMS itms = new WebGetInfoFromITMS();
            // The console output is captured to check that the passwords are masked. The finally
            // block restores Console.Out even if checkAuth throws.
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            int iResult;
            try
            {
                iResult = itms.checkAuth(UserId, Password);
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Equal(1, iResult);
            Assert.Equal("ims.example", itms.m_strImsDomain);
            Assert.Equal("proxy.ims.example", itms.m_strSIPProxy);
            Assert.Equal("5060", itms.m_strProxyPort);
            Assert.Equal("proxy2.ims.example", itms.m_strBACKUP_Proxy);
            Assert.Equal("5070", itms.m_strBACKUP_Proxy_Port);
            Assert.Equal("8675500001", itms.m_strSIPAccount);
            Assert.Equal("sip&secret", itms.m_strSIPPassword);
            Assert.Equal("8675500001", WebGetInfoFromITMS.g_strMyUserNo);
            // The printed XML would hold both passwords escaped.
            Assert.Contains("<Password>***</Password>", printed.ToString());
            Assert.DoesNotContain("pa&amp;ss&lt;01", printed.ToString());
            Assert.DoesNotContain("sip&amp;secret", printed.ToString());
        }

        [Fact]
        public void CheckAuthRefusesAWrongPassword()
        {
            Assert.Equal(0, new WebGetInfoFromITMS().checkAuth(UserId, "pa&ss<02"));
        }

        [Fact]
        public void CheckAuthGivesZeroWithNoServer()
        {
            // xUnit runs a class's tests one at a time, so no other test sees the server down. The
            // finally block restarts the server for the later tests, and Start builds a new
            // HttpListener because a closed one cannot be started again.
            server.Stop();
            try
            {
                Assert.Equal(0, new WebGetInfoFromITMS().checkAuth(UserId, Password));
            }
            finally
            {
                server.Start();
            }
        }

        [Theory]
        [InlineData(true, "0")]
        [InlineData(false, "9010")]
        public void UpdateToDownloadFileReportsItsFaultCode(bool bOk, string strFaultCode)
        {
            // The report is read at once, so UpdateToDownloadFile must have posted it before
            // returning. Last() picks this test's report.
            new WebGetInfoFromITMS().UpdateToDownloadFile(bOk);
            Assert.Equal(strFaultCode, Reports("TransferComplete").Last()["FaultCode"]);
        }

        [Fact]
        public void UpdateTrafficSendsACallRecordOnlyWhenITMSIsOn()
        {
            WebGetInfoFromITMS itms = new WebGetInfoFromITMS();
            Assert.Equal(1, itms.checkAuth(UserId, Password));
            // Counts the records already kept by earlier tests.
            int iCount = Reports("STATISTICS").Length;
            try
            {
                // m_bITMS is static and shared by every instance. It is reset in finally so that a
                // failed assert does not leave it on.
                WebGetInfoFromITMS.m_bITMS = true;
                itms.UpdateTrafficToServer(true, "10086", "2026-12-14 10:00:00", "2026-12-14 10:01:00");
                Dictionary<string, string> audio = WaitForStatistics(iCount + 1);
                Assert.Equal("0", audio["CallType"]);
                Assert.Equal("8675500001", audio["Calling"]);
                Assert.Equal("10086", audio["Called"]);
                Assert.Equal("2026-12-14 10:00:00", audio["StartTime"]);
                Assert.Equal("2026-12-14 10:01:00", audio["EndTime"]);

                itms.UpdateTrafficToServer(false, "10010", "2026-12-14 11:00:00", "2026-12-14 11:05:00");
                Assert.Equal("1", WaitForStatistics(iCount + 2)["CallType"]);

                WebGetInfoFromITMS.m_bITMS = false;
                itms.UpdateTrafficToServer(true, "10086", "2026-12-14 12:00:00", "2026-12-14 12:01:00");
                // Any post would come from another thread, so the test waits half a second before
                // checking that the count has not grown.
                Thread.Sleep(500);
                Assert.Equal(iCount + 2, Reports("STATISTICS").Length);
            }
            finally
            {
                WebGetInfoFromITMS.m_bITMS = false;
            }
        }
    }
}
