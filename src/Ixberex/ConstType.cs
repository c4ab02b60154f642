namespace Ixberex
{
    /// <summary>
    /// Keys of the const table (the Key column holds the name).
    /// </summary>
    public enum ConstType
    {
        SOUND_DEFAULT_BUTTON,
    }
}
