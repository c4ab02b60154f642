namespace Ixberex
{
    /// <summary>
    /// Events the SDK stand-ins send. Event keys of every enum share one int space, so these
    /// start at 30000.
    /// </summary>
    public enum SDKEventID
    {
        OnMixViewViewClicked = 30000,
    }
}
