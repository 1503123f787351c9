// Stand-in for the operator's ITMS provisioning server, which can't be had here. It listens for
// https on port 8080 at /ims/south, with the certificate of appacs.ims.example bound to that port
// (under Mono: ~/.config/.mono/httplistener/8080.cer and 8080.pvk), and answers, from itms.xml
// beside it, the requests that the client's WebGetInfoFromITMS sends, and nothing else: the
// sign-in, the parameters of a signed-in session, the update offer, and the reports
// (SetParameterValuesResponse, DownloadResponse, TransferComplete, call records), which it
// acknowledges, prints and keeps in Reports.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace ItmsServer
{
    public class Server
    {
        // The client's answers and reports that are acknowledged and kept as they are.
        private static readonly string[] s_Reports = { "SetParameterValuesResponse", "DownloadResponse", "TransferComplete" };

        private readonly XElement m_Config;
        private readonly HashSet<string> m_Sessions = new HashSet<string>();
        private HttpListener m_Listener;

        /// <summary>
        /// Each report received, as its values by name, with its kind under "Kind".
        /// </summary>
        public readonly List<Dictionary<string, string>> Reports = new List<Dictionary<string, string>>();

        public Server(string strConfigFile)
        {
            m_Config = XElement.Load(strConfigFile);
        }

        public static void Main(string[] args)
        {
            Server server = new Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "itms.xml"));
            server.Start();
            Console.WriteLine("ITMS stand-in on https port 8080, path /ims/south. Enter stops it.");
            Console.ReadLine();
            server.Stop();
        }

        public void Start()
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("https://+:8080/ims/south/");
            listener.Start();
            m_Listener = listener;
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_Listener.Close();
        }

        private void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // closed by Stop
                }
                string strAnswer;
                try
                {
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        strAnswer = Answer(XElement.Parse(reader.ReadToEnd()));
                }
                catch (Exception)
                {
                    strAnswer = null; // not a request that the client sends
                }
                byte[] bytes = Encoding.UTF8.GetBytes(strAnswer ?? "");
                context.Response.StatusCode = strAnswer == null ? 400 : 200;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private string Answer(XElement root)
        {
            string strId = (string)root.Element("head").Element("ID");
            XElement request = root.Element("body").Elements().FirstOrDefault();
            if (request == null)
            {
                lock (m_Sessions)
                    if (!m_Sessions.Contains(strId)) return null;
                return Reply(strId, new XElement("SetParameterValues", new XElement("ParameterList",
                    m_Config.Element("Parameters").Elements().Select(p => new XElement("ParameterValueStruct",
                        new XElement("ParameterName", p.Name.LocalName), new XElement("ParameterValue", p.Value))))));
            }
            if (s_Reports.Contains(request.Name.LocalName))
                return Report(request.Name.LocalName, strId, request.Descendants().Where(e => !e.HasElements));
            if (request.Name != "Inform") return null;
            switch ((string)request.Element("Event").Element("EventCode"))
            {
                case "1 REGISTER":
                    XElement user = request.Element("UserInfo");
                    XElement account = m_Config.Element("Account");
                    if ((string)user.Element("UserID") != (string)account.Element("UserID") ||
                        (string)user.Element("Password") != (string)account.Element("Password"))
                        return Reply(strId, new XElement("InformResponse", new XElement("CommandKey", "1")));
                    string strSession = Guid.NewGuid().ToString("N");
                    lock (m_Sessions)
                        m_Sessions.Add(strSession);
                    return Reply(strSession, new XElement("InformResponse", new XElement("CommandKey", "0")));
                case "0 BOOTSTRAP":
                    XElement update = m_Config.Element("Update");
                    if ((string)request.Element("DeviceInfo").Element("SoftwareVersion") == (string)update.Element("Version"))
                        return Reply(strId, new XElement("InformResponse"));
                    return Reply(strId, new XElement("InformResponse",
                        new XElement("NeedUpdate", (bool)update.Element("Forced") ? "1" : "0"),
                        new XElement("FileUrl", (string)update.Element("FileUrl"))));
                case "6 STATISTICS":
                    return Report("STATISTICS", strId, request.Element("ParameterList").Elements("ParameterValueStruct")
                        .Select(p => new XElement((string)p.Element("ParameterName"), (string)p.Element("ParameterValue"))));
            }
            return null;
        }

        private string Report(string strKind, string strId, IEnumerable<XElement> values)
        {
            Dictionary<string, string> report = values.ToDictionary(e => e.Name.LocalName, e => e.Value);
            report["Kind"] = strKind;
            Console.WriteLine("ITMS report " + string.Join(", ", report.Select(v => v.Key + "=" + v.Value)));
            lock (Reports)
                Reports.Add(report);
            return Reply(strId, null);
        }

        private static string Reply(string strId, XElement content)
        {
            XElement root = new XElement("root", new XElement("head", new XElement("ID", strId)), new XElement("body", content));
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + root.ToString(SaveOptions.DisableFormatting);
        }
    }
}
