/*
 * Talks to a remote management server over HTTPS by posting hand-built XML messages and reading
 * XML replies. checkAuth registers the user and keeps the session ID from the reply. It then asks
 * for SIP settings, stores them in public fields and sends an acknowledgement. checkUpdate sends a
 * bootstrap message, reads the update flags, may ask the user, and reports the choice;
 * UpdateToDownloadFile later reports how the transfer ended. UpdateTrafficToServer posts call
 * records on a separate thread using the static credentials saved by checkAuth. Every request from
 * one instance goes through getInfoFromServer and shares its cookie container, so cookies from one
 * reply are sent with the next request.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace BogheApp
{
    class WebGetInfoFromITMS
    {
        /// <summary>
        /// Public connection settings, filled by checkAuth from the server's ParameterValueStruct
        /// entries; each stays an empty string if the reply does not name it.
        /// </summary>
        public string m_strImsDomain="";
        public string m_strSIPProxy = "";
        public string m_strProxyPort = "";
        public string m_strBACKUP_Proxy = "";
        public string m_strBACKUP_Proxy_Port = "";
        public string m_strSIPAccount = "";
        public string m_strSIPPassword = "";
        /// <summary>
        /// Set once in the constructor and sent as ConnectionRequestAddress in every Inform
        /// message.
        /// </summary>
        string m_strLocalIP = "";
        string m_strManufacturer = "CALRALIX";
        string m_strOUI = "4321";//MAC前六位
        /// <summary>
        /// Session ID taken from the first ID element of a successful registration reply;
        /// getEmptyInfo and formatDownloadRes echo it, so they carry an empty ID until checkAuth
        /// has succeeded.
        /// </summary>
        string m_strID = "";
        /// <summary>
        /// Static, so every instance reports the same value, used as both hardware and software
        /// version.
        /// </summary>
        public static string m_strClientVersion = "1.6";
        /// <summary>
        /// Gate for traffic reporting: when false, UpdateTrafficToServer returns without sending
        /// anything; this class only reads it.
        /// </summary>
        public static bool m_bITMS = false;
        /// <summary>
        /// Attached to each request and extended with cookies from each 200 reply, so server-set
        /// cookies carry across the calls of one instance.
        /// </summary>
        CookieContainer m_cookieContainer = new CookieContainer();

        /// <summary>
        /// Resolves the local host name and keeps the first address in the list the resolver
        /// returns, whatever its address family.
        /// </summary>
        public WebGetInfoFromITMS()
        {
            IPHostEntry hostEntry=Dns.GetHostByName(Dns.GetHostName());
            m_strLocalIP = hostEntry.AddressList[0].ToString();
        }
        /// <summary>
        /// Set by checkUpdate: the download location from the FileUrl element and whether the
        /// server demanded the upgrade without a choice.
        /// </summary>
        public string m_strFileUrl = "";
        public bool m_bForceUpgrade = false;
        private static string m_strITMSServer = "https://appacs.ims.example:8080/ims/south";

        /// <summary>
        /// Accepts the server certificate only when .NET reports no SSL policy errors; installed
        /// through ServicePointManager, so it governs HTTPS validation process-wide, not just for
        /// this class.
        /// </summary>
        public static bool ValidateServerCertificate(
        object sender,
        X509Certificate certificate,
        X509Chain chain,
        SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Ampersand must be replaced first: otherwise the entities produced by later replacements
        /// would be escaped again. For example "a&lt;b&amp;c" becomes "a&lt;b&amp;amp;c" and then
        /// "a&amp;lt;b&amp;amp;c"; with the ampersand done last, "&amp;lt;" would turn into
        /// "&amp;amp;lt;".
        /// </summary>
        private string escapeXmlStr(string strName)
        {
            strName = strName.Replace("&", "&amp;");
            strName = strName.Replace("'", "&apos;");
            strName = strName.Replace("\"", "&quot;");
            strName = strName.Replace(">", "&gt;");
            strName = strName.Replace("<", "&lt;");
            return strName;
        }

        /// <summary>
        /// Used only for console logging. The lazy .*? stops at the first closing tag, and
        /// Singleline lets the match cross line breaks, so each password value is replaced by ***
        /// while the tags around it stay. A null input is returned as null.
        /// </summary>
        static string maskSecrets(string strXml)
        {
            if (strXml == null) return null;
            strXml = Regex.Replace(strXml, "<Password>.*?</Password>", "<Password>***</Password>", RegexOptions.Singleline);
            strXml = Regex.Replace(strXml, "(<ParameterName>SIPPassword</ParameterName>\\s*<ParameterValue>).*?(</ParameterValue>)", "$1***$2", RegexOptions.Singleline);
            return strXml;
        }

        /// <summary>
        /// Lists the cookies the container would send to the server URI, each followed by a space;
        /// returns an empty string when there are none.
        /// </summary>
        string getCookieString()
        {
            string strResult = "";
            CookieCollection cookc = m_cookieContainer.GetCookies(new Uri(m_strITMSServer));
            foreach (Cookie cook in cookc)
            {
                strResult += cook.ToString() +" ";
            }
            return strResult;
        }

        /// <summary>
        /// Returns the reply body only for HTTP 200; any other outcome yields null. That includes
        /// thrown exceptions, which are printed rather than rethrown. Callers therefore treat null
        /// as "no usable reply".
        /// </summary>
        public string getInfoFromServer(string strReq)
        {
            string strResult = null;
            Stream instream = null;
            HttpWebResponse response = null;
            StreamReader reader = null;
            Stream requestStream = null;
            HttpWebRequest request = null;
            try
            {
                Console.WriteLine("XML Request ------ ");
                Console.WriteLine(maskSecrets(strReq));
                Console.WriteLine("Cookie Request ---- ");
                Console.WriteLine(getCookieString());
                // Re-installing the callback on every call keeps strict validation in force even
                // if other code replaced the global callback in between.
                ServicePointManager.ServerCertificateValidationCallback =
                    new RemoteCertificateValidationCallback(ValidateServerCertificate);
                request = (HttpWebRequest)WebRequest.CreateDefault(new Uri(m_strITMSServer));
                request.Method = "POST";
                // ContentLength is the UTF-8 byte count, not the character count; a non-ASCII
                // password character, for instance, takes two or more bytes.
                byte[] bytess = Encoding.UTF8.GetBytes(strReq);
                request.ContentType = @"text/xml; encoding='utf-8'";
                request.ContentLength = bytess.Length;
                request.CookieContainer = m_cookieContainer;
                requestStream = request.GetRequestStream();
                requestStream.Write(bytess, 0, bytess.Length);
                response = (HttpWebResponse)request.GetResponse();
                if (response.StatusCode.Equals(HttpStatusCode.OK))
                {
                    instream = response.GetResponseStream();
                    reader = new StreamReader(instream);
                    strResult = reader.ReadToEnd();
                    // Copies each returned cookie into the shared container so the next call to
                    // this server sends it back.
                    if (response.Cookies != null && response.Cookies.Count != 0)
                    {
                        foreach (Cookie coo in response.Cookies)
                        {
                            m_cookieContainer.Add(coo);
                        }
                    }
                }
                Console.WriteLine("XML Response ------ ");
                if (strResult!=null) Console.WriteLine(maskSecrets(strResult));
                Console.WriteLine("Cookie Response ---- ");
                Console.WriteLine(getCookieString());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            finally
            {

                // Each stream is closed only if it was opened, because an exception can occur
                // partway through the sequence above.
                if (requestStream != null) requestStream.Close();
                if (instream != null) instream.Close();
                if (response != null) response.Close();
                if (reader != null) reader.Close();
            }

            return strResult;
        }
        /// <summary>
        /// Guid.NewGuid gives a fresh value per call, so every message built with it carries a
        /// different 32-hex-digit serial number.
        /// </summary>
        string GetGuid()
        {
            string strGuid = Guid.NewGuid().ToString();
            strGuid = strGuid.Replace("-", "");
            strGuid = strGuid.Replace("{", "");
            strGuid = strGuid.Replace("}", "");
            return strGuid;
        }
        /// <summary>
        /// Static credentials shared by all instances: checkAuth writes them, and
        /// formatTrafficReqXml and UpdateTrafficToServer read them later.
        /// </summary>
        public static string g_strUserId = "";
        public static string g_strPassword = "";
        public static string g_strMyUserNo = "";
        /// <summary>
        /// Builds the Inform message used for registration and bootstrap. The password passes
        /// through escapeXmlStr before insertion, and the ParameterList is left empty.
        /// </summary>
        string formatReqstr(string strId, string eventCode, string eventcmd, string userid,string pwd)
        {
            StringBuilder strReq = new StringBuilder();
            pwd = escapeXmlStr(pwd);
            strReq.Append("<?xml version=\"1.0\"?>\n");
            strReq.Append("<root>\n");
            strReq.Append("<head>\n");
            strReq.Append("<ID>" + strId + "</ID>\n");
            strReq.Append("</head>\n");
            strReq.Append("<body>\n");
            strReq.Append("<Inform>\n");
            strReq.Append("<DeviceInfo>\n");
            strReq.Append("<Manufacturer>" + m_strManufacturer + "</Manufacturer>\n");
            strReq.Append("<OUI>" + m_strOUI + "</OUI>\n");
            strReq.Append("<ProductClass>PC_IMS</ProductClass>\n");
            strReq.Append("<DeviceType/>\n");
            strReq.Append("<SerialNumber>" + GetGuid() + "</SerialNumber>\n");
            strReq.Append("<HardwareVersion>" + m_strClientVersion + "</HardwareVersion>\n");
            strReq.Append("<SoftwareVersion>" + m_strClientVersion + "</SoftwareVersion>\n");
            strReq.Append("<ConnectionRequestAddress>" + m_strLocalIP + "</ConnectionRequestAddress>\n");
            strReq.Append("</DeviceInfo>\n");
            strReq.Append("<Event>\n");
            strReq.Append("<EventCode>" + eventCode + "</EventCode>\n");
            strReq.Append("<CommandKey>" + eventcmd + "</CommandKey>\n");
            strReq.Append("</Event>\n");
            strReq.Append("<UserInfo>\n");
            strReq.Append("<UserID>" + userid + "</UserID>\n");
            strReq.Append("<Password>" + pwd + "</Password>\n");
            strReq.Append("</UserInfo>\n");
            strReq.Append("<ParameterList>\n");
            strReq.Append("</ParameterList>\n");
            strReq.Append("</Inform>\n");
            strReq.Append("</body>\n");
            strReq.Append("</root>\n");
            return strReq.ToString();
        }
        /// <summary>
        /// Fixed acknowledgement with ID 1 and Status 0, sent by checkAuth after the SIP settings
        /// have been stored.
        /// </summary>
        string formatSetValuesRes()
        {
            StringBuilder strReq = new StringBuilder();
            strReq.Append(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
            strReq.Append(@"<root>");
            strReq.Append(@"<head>");
            strReq.Append(@"<ID>1</ID>");
            strReq.Append(@"</head>");
            strReq.Append(@"<body>");
            strReq.Append(@"<SetParameterValuesResponse>");
            strReq.Append(@"<Status>0</Status>");
            strReq.Append(@"</SetParameterValuesResponse>");
            strReq.Append(@"</body>");
            strReq.Append(@"</root>");
            return strReq.ToString();
        }
        /// <summary>
        /// An envelope carrying only the session ID and an empty body; checkAuth expects the reply
        /// to contain the ParameterValueStruct list.
        /// </summary>
        string getEmptyInfo()
        {
            StringBuilder strReq = new StringBuilder();
            strReq.Append(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
            strReq.Append(@"<root>");
            strReq.Append(@"<head>");
            strReq.Append(@"<ID>" + m_strID + "</ID>");
            strReq.Append(@"</head>");
            strReq.Append(@"<body>");
            strReq.Append(@"</body>");
            strReq.Append(@"</root>");
            return strReq.ToString();
        }
        /// <summary>
        /// Returns 1 after a full registration and settings exchange, 0 when there is no reply or
        /// no CommandKey of "0", and -1 on any exception, such as malformed XML. The static
        /// credentials are stored before sending, so they stay set even when registration fails.
        /// </summary>
        public int checkAuth(string strUserid, string strPwd)
        {
            try
            {
                g_strMyUserNo = strUserid;
                g_strPassword = strPwd;
                g_strUserId = strUserid;
                string strReq = formatReqstr("1", "1 REGISTER", "", strUserid, strPwd);
                string strRes = getInfoFromServer(strReq);
                if (strRes == null) return 0;
                XmlDocument xmld = new XmlDocument();
                xmld.LoadXml(strRes);
                // Success means any CommandKey element whose text is exactly "0". A reply with
                // CommandKeys "5" and "0" therefore succeeds.
                XmlNodeList xl = xmld.GetElementsByTagName("CommandKey");
                bool bRet = false;
                for (int i = 0; i < xl.Count; i++)
                {
                      if (xl[i].InnerText == "0")
                    {
                        bRet = true;
                        break;
                    }
                }
                if (bRet)
                {
                    xl = xmld.GetElementsByTagName("ID");
                    m_strID = xl[0].InnerText;
                    // Second round trip, made inside the same cookie session. A reply that cannot
                    // be parsed makes LoadXml throw, and the method returns -1.
                    strRes = getInfoFromServer(getEmptyInfo());
                    xmld = new XmlDocument();
                    xmld.LoadXml(strRes);
                    xl = xmld.GetElementsByTagName("ParameterValueStruct");
                    // Values are matched by child position: the first child must be ParameterName
                    // and the value is read from the second child. Unknown names are ignored, and
                    // a repeated name overwrites the earlier value. A struct without a second
                    // child throws, giving -1.
                    for (int i = 0; i < xl.Count; i++)
                    {
                        XmlNodeList xl1 = xl[i].ChildNodes;
                        if (xl1[0].Name == "ParameterName")
                        {
                            if (xl1[0].InnerText == "ImsDomain")
                            {
                                m_strImsDomain = xl1[1].InnerText;
                            }
                            if (xl1[0].InnerText == "SIPProxy")
                            {
                                m_strSIPProxy = xl1[1].InnerText;
                            }
                            if (xl1[0].InnerText == "SIPProxy_Port")
                            {
                                m_strProxyPort = xl1[1].InnerText;
                            }
                            if (xl1[0].InnerText == "BACKUP_Proxy")
                            {
                                m_strBACKUP_Proxy = xl1[1].InnerText;
                            }
                            if (xl1[0].InnerText == "BACKUP_Proxy_Port")
                            {
                                m_strBACKUP_Proxy_Port = xl1[1].InnerText;
                            }
                            
                            if (xl1[0].InnerText == "SIPAccount")
                            {
                                m_strSIPAccount = xl1[1].InnerText;
                            }
                            if (xl1[0].InnerText == "SIPPassword")
                            {
                                m_strSIPPassword = xl1[1].InnerText;
                            }
                        }
                    }
                    // From here on, the calling number in traffic reports is the SIP account; it
                    // is empty if the server sent no SIPAccount.
                    g_strMyUserNo = m_strSIPAccount; 
                    strReq = formatSetValuesRes();
                    // The reply to the acknowledgement is ignored; success is already decided.
                    getInfoFromServer(strReq);
                    return 1;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                return -1;
            }
            // Reached only when the registration reply had no CommandKey of "0".
            return 0;
        }
        /// <summary>
        /// Returns -1 when the server gives no reply or a WebException is caught, and 0 when the
        /// reply lacks NeedUpdate or FileUrl, NeedUpdate is empty, the user declines, or another
        /// exception occurs. It returns 1 when an update should proceed.
        /// </summary>
        public int checkUpdate(string strUserid, string strPwd)
        {
            string strNeedDown="";          
            try
            {
                string strReq = formatReqstr("1", "0 BOOTSTRAP", "", strUserid, strPwd);
                string strRes = getInfoFromServer(strReq);
                if (strRes == null) return -1;
                XmlDocument xmld = new XmlDocument();
                xmld.LoadXml(strRes);
                XmlNodeList xl = xmld.GetElementsByTagName("NeedUpdate");
                // NeedUpdate and FileUrl must both be present. m_strFileUrl is stored before the
                // empty-flag check, so it is set even when that check returns 0.
                if (xl.Count == 0) return 0;              
                strNeedDown = xl[0].InnerText;
                xl = xmld.GetElementsByTagName("FileUrl");
                if (xl.Count == 0) return 0;             
                m_strFileUrl = xl[0].InnerText;
                if (strNeedDown=="") 
                     return 0;
                // A flag of "0" means the user may choose through an OK/Cancel dialog. Any other
                // non-empty value, such as "1", skips the dialog, reports acceptance and sets
                // m_bForceUpgrade.
                if (strNeedDown == "0")
                {
                    if (System.Windows.MessageBox.Show("有新版本要更新，点确认下载", "新版本下载确认", 
                        System.Windows.MessageBoxButton.OKCancel,System.Windows.MessageBoxImage.Asterisk ,
                        System.Windows.MessageBoxResult.OK) != System.Windows.MessageBoxResult.OK)
                    {
                        // Status "1" tells the server the download was declined; status "0" is
                        // sent whenever the download goes ahead.
                        strReq = formatDownloadRes("1");
                        getInfoFromServer(strReq);
                        return 0;
                    }
                    else
                    {
                        strReq = formatDownloadRes("0");
                        getInfoFromServer(strReq);
                    }
                }
                else
                {
                    strReq = formatDownloadRes("0");
                    getInfoFromServer(strReq);
                    m_bForceUpgrade = true;
                 }
                return 1;
            }
            catch (Exception e)
            {
                Console.Write(e);
                if (e is WebException)
                {
                    return -1;
                }
            }
            return 0;
        }

        //用户下载文件
        string formatDownloadRes(string strStatus)
        {
            // Carries m_strID, so it depends on an earlier successful checkAuth for a meaningful
            // session ID; the reply to it is not used.
            StringBuilder strReq = new StringBuilder();
            strReq.Append(@"<?xml version=""1.0"" encoding=""UTF-8""?>" + "\n");
            strReq.Append(@"<root>" + "\n");
            strReq.Append(@"<head>" + "\n");
            strReq.Append(@"<ID>" + m_strID + "</ID>" + "\n");
            strReq.Append(@"</head>" + "\n");
            strReq.Append(@"<body>" + "\n");
            strReq.Append(@"<DownloadResponse>" + "\n");
            strReq.Append(@"<status>" + strStatus + "</status>\n");
            strReq.Append(@"</DownloadResponse>" + "\n");
            strReq.Append(@"</body>" + "\n");
            strReq.Append(@"</root>");
            return strReq.ToString();
        }
        //完成下载和更新之后的转换报告
        string getDownloadComplete(string faultCode)
        {
            // TransferComplete message with a fixed ID of 1; the fault code is inserted as given
            // and the fault string is left empty.
            StringBuilder strReq = new StringBuilder();
            strReq.Append(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
            strReq.Append(@"<root>");
            strReq.Append(@"<head>");
            strReq.Append(@"<ID>1</ID>");
            strReq.Append(@"</head>");
            strReq.Append(@"<body>");
            strReq.Append(@"<TransferComplete>"+"\n");
            strReq.Append(@"<CommandKey/>"+"\n");
            strReq.Append(@"<FaultStruct>"+"\n");
            strReq.Append(@"<FaultCode>"+faultCode+"</FaultCode>"+"\n");
            strReq.Append(@"<FaultString/>"+"\n");
            strReq.Append(@"</FaultStruct>"+"\n");
            strReq.Append(@"</TransferComplete>"+"\n");
            strReq.Append(@"</body>");
            strReq.Append(@"</root>");
            return strReq.ToString();
        }
        /// <summary>
        /// Reports the end of the download, with fault code "0" when bOk is true and "9010"
        /// otherwise; the server's reply is discarded.
        /// </summary>
        public void UpdateToDownloadFile(bool bOk)
        {           
            string faultCode="9010";
            if (bOk)
                faultCode = "0";
            string strReq = getDownloadComplete(faultCode);
            getInfoFromServer(strReq);
        }

        //流量上报消息结构
        string formatTrafficReqXml(string callType,string calling,string called,string startTime,string endTime)
        {
            // Builds a statistics Inform from the static credentials rather than parameters, so it
            // depends on checkAuth having run. The five call fields become ParameterValueStruct
            // entries, inserted as given.
            StringBuilder strReq = new StringBuilder();
            strReq.Append("<?xml version=\"1.0\"?>\n");
            strReq.Append("<root>\n");
            strReq.Append("<head>\n");
            strReq.Append("<ID>1</ID>\n");
            strReq.Append("</head>\n");
            strReq.Append("<body>\n");
            strReq.Append("<Inform>\n");
            strReq.Append("<DeviceInfo>\n");
            strReq.Append("<Manufacturer>" + m_strManufacturer + "</Manufacturer>\n");
            strReq.Append("<OUI>" + m_strOUI + "</OUI>\n");
            strReq.Append("<ProductClass>PC_IMS</ProductClass>\n");
            strReq.Append("<DeviceType/>\n");
            strReq.Append("<SerialNumber>" + GetGuid() + "</SerialNumber>\n");
            strReq.Append("<HardwareVersion>" + m_strClientVersion + "</HardwareVersion>\n");
            strReq.Append("<SoftwareVersion>" + m_strClientVersion + "</SoftwareVersion>\n");
            strReq.Append("<ConnectionRequestAddress>" + m_strLocalIP + "</ConnectionRequestAddress>\n");
            strReq.Append("</DeviceInfo>\n");
            strReq.Append("<Event>\n");
            strReq.Append("<EventCode>6 STATISTICS</EventCode>\n");
            strReq.Append("<CommandKey>REGISTER</CommandKey>\n");
            strReq.Append("</Event>\n");
            strReq.Append("<UserInfo>\n");
            strReq.Append("<UserID>" + g_strUserId + "</UserID>\n");
            strReq.Append("<Password>" + escapeXmlStr(g_strPassword) + "</Password>\n");
            strReq.Append("</UserInfo>\n");
            strReq.Append("<ParameterList>\n");
            strReq.Append("<ParameterValueStruct>\n");
            strReq.Append("<ParameterName>CallType</ParameterName>\n");
            strReq.Append("<ParameterValue>" + callType + "</ParameterValue>");
            strReq.Append("</ParameterValueStruct>\n");
            strReq.Append("<ParameterValueStruct>\n");
            strReq.Append("<ParameterName>Calling</ParameterName>\n");
            strReq.Append("<ParameterValue>" + calling + "</ParameterValue>\n");
            strReq.Append("</ParameterValueStruct>\n");
            strReq.Append("<ParameterValueStruct>\n");
            strReq.Append("<ParameterName>Called</ParameterName>\n");
            strReq.Append("<ParameterValue>" + called + "</ParameterValue>\n");
            strReq.Append("</ParameterValueStruct>\n");
            strReq.Append("<ParameterValueStruct>\n");
            strReq.Append("<ParameterName>StartTime</ParameterName>\n");
            strReq.Append("<ParameterValue>" + startTime + "</ParameterValue>\n");
            strReq.Append("</ParameterValueStruct>\n");
            strReq.Append("<ParameterValueStruct>\n");
            strReq.Append("<ParameterName>EndTime</ParameterName>\n");
            strReq.Append("<ParameterValue>" + endTime + "</ParameterValue>\n");
            strReq.Append("</ParameterValueStruct>\n");
            strReq.Append("</ParameterList>\n");
            strReq.Append("</Inform>\n");
            strReq.Append("</body>\n");
            strReq.Append("</root>\n");
            return strReq.ToString();
        }

        /// <summary>
        /// Thread entry point: the object argument is always the XML string passed by DoPostThread,
        /// and the reply is discarded.
        /// </summary>
        private void DoPostWork(object strReqXml)
        {
            getInfoFromServer((string)strReqXml);
        }
        /// <summary>
        /// Starts a new foreground thread for each report, so the caller does not wait for the
        /// network. A pending post can still keep the process alive until it finishes, and failures
        /// are only printed by getInfoFromServer.
        /// </summary>
        private void DoPostThread(string strReqXml)
        {
            System.Threading.Thread postThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(DoPostWork));
            postThread.Start(strReqXml);
        }

        /// <summary>
        /// Does nothing unless m_bITMS is set. CallType is "0" for audio calls and "1" otherwise,
        /// and the calling number comes from g_strMyUserNo. The method returns before the post
        /// completes.
        /// </summary>
        public void UpdateTrafficToServer(bool bAudioType,string called,string startTime,string endTime)
        {
            if (!m_bITMS) return;
            string callType = "0";
            if (!bAudioType) callType = "1";
            string strReqXml = formatTrafficReqXml(callType, g_strMyUserNo, called, startTime, endTime);
            DoPostThread(strReqXml);
        }
    }
}
