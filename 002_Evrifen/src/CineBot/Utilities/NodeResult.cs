/*
 * Carries an HtmlAgilityPack node together with an HTTP status code, so a caller receives the
 * parsed node and the request status as one result.
 */
using System.Net;
using System.Runtime.Serialization;
using HtmlAgilityPack;

namespace CineBot.Utilities {
    [DataContract]
    public class NodeResult {
        public NodeResult(HtmlNode node, HttpStatusCode statusException) {
            Node = node;
            StatusException = statusException;
        }

        public HtmlNode Node { get; set; }

        public HttpStatusCode StatusException { get; set; }

        ~NodeResult() {
            Node = null;
        }
    }
}
