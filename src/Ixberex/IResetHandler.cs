namespace Ixberex
{
    /// <summary>
    /// Data that can be put back to its start values.
    /// </summary>
    public interface IResetHandler
    {
        void OnReset();
    }
}
