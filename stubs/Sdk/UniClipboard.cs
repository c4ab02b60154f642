// Stand-in for the UniClipboard plugin: the system clipboard, kept in memory.
namespace Ixberex
{
    public static class UniClipboard
    {
        private static string s_Text = "";

        public static void SetText(string text)
        {
            s_Text = text;
            Log.i("[Clipboard] {0}", text);
        }

        public static string GetText()
        {
            return s_Text;
        }
    }
}
