// Stand-in for the UniClipboard plugin: the system clipboard; what is copied goes to the log.
namespace Ixberex
{
    public static class UniClipboard
    {
        public static void SetText(string text)
        {
            Log.i("[Clipboard] {0}", text);
        }
    }
}
