namespace Ixberex
{
    /// <summary>
    /// Handler of an EventSystem event: the key it was sent with and the sender's arguments.
    /// </summary>
    public delegate void OnEvent(int key, params object[] param);
}
