using System.Configuration;
using System.Text.RegularExpressions;

namespace BogheCore.Utils
{
    public static class UriUtils
    {
        // The characters that a SIP URI's user part may hold (RFC 3261: unreserved, user-unreserved
        // and %-escapes).
        private static readonly Regex s_UserPart = new Regex(@"^([A-Za-z0-9\-_.!~*'()&=+$,;?/]|%[0-9A-Fa-f]{2})+$");

        /// <summary>
        /// A sip: URI comes back as it is; a number or user name becomes sip:text@ImsDomain, the
        /// domain being the ImsDomain setting; text that can't be a user part gives null.
        /// </summary>
        public static string GetValidSipUri(string strText)
        {
            if (strText.StartsWith("sip:")) return strText;
            if (!s_UserPart.IsMatch(strText)) return null;
            return "sip:" + strText + "@" + ConfigurationManager.AppSettings["ImsDomain"];
        }
    }
}
