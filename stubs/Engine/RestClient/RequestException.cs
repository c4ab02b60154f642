// Stand-in for RestClient for Unity's Proyecto26.RequestException: a failed request.
using System;

namespace Proyecto26
{
    public class RequestException : Exception
    {
        public bool IsHttpError { get; private set; }
        /// <summary>
        /// No answer: the server could not be reached or the attempt timed out.
        /// </summary>
        public bool IsNetworkError { get; private set; }
        public long StatusCode { get; private set; }
        /// <summary>
        /// The server's answer text of an HTTP error.
        /// </summary>
        public string Response { get; private set; }

        public RequestException(string message, bool isHttpError, bool isNetworkError, long statusCode, string response)
            : base(message)
        {
            IsHttpError = isHttpError;
            IsNetworkError = isNetworkError;
            StatusCode = statusCode;
            Response = response;
        }
    }
}
