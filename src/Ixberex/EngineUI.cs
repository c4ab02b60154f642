namespace Ixberex
{
    /// <summary>
    /// Panels of the framework itself. Panel ids of every enum share one int space, so these
    /// start at 30000.
    /// </summary>
    public enum EngineUI
    {
        MaskPanel = 30000,
    }
}
