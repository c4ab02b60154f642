// Stand-in for RestClient for Unity's Proyecto26.ResponseHelper: the server's answer.
namespace Proyecto26
{
    public class ResponseHelper
    {
        public long StatusCode { get; private set; }
        public string Text { get; private set; }

        public ResponseHelper(long statusCode, string text)
        {
            StatusCode = statusCode;
            Text = text;
        }
    }
}
