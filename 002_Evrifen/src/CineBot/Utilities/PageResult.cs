/*
 * Carries raw HTML text together with an HTTP status code, the string counterpart of the result
 * type that holds a parsed node.
 */
using System.Net;
using System.Runtime.Serialization;

namespace CineBot.Utilities {
    [DataContract]
    public class PageResult {
        public PageResult(string html, HttpStatusCode statusException) {
            Html = html;
            StatusException = statusException;
        }

        public string Html { get; set; }

        public HttpStatusCode StatusException { get; set; }

        ~PageResult() {
            Html = null;
        }
    }
}
