// Stand-in for RestClient for Unity's Proyecto26.RequestHelper: the options of one request.
using System.Collections.Generic;

namespace Proyecto26
{
    public class RequestHelper
    {
        public string Uri { get; set; }
        public string Method { get; set; }
        /// <summary>
        /// The request body, sent as is with ContentType.
        /// </summary>
        public string BodyString { get; set; }
        public string ContentType { get; set; }
        public Dictionary<string, string> Headers { get; set; }
        /// <summary>
        /// Seconds for one attempt; null waits as long as it takes.
        /// </summary>
        public int? Timeout { get; set; }
        /// <summary>
        /// Attempts made again after a failed one, RetrySecondsDelay apart.
        /// </summary>
        public int Retries { get; set; }
        public float RetrySecondsDelay { get; set; }
    }
}
