namespace Ixberex
{
    /// <summary>
    /// Floating toast messages, written to the log.
    /// </summary>
    public class FloatMessage : TSingleton<FloatMessage>
    {
        public void ShowMsg(string msg)
        {
            Log.i("[FloatMessage] {0}", msg);
        }
    }
}
