using Xunit;

namespace Game.Tests
{
    /// <summary>Tests that run the game's classes in this process share static state, so they run one at a time, as do the
    /// tests that restart the server stand-in.</summary>
    [CollectionDefinition("InProcess", DisableParallelization = true)]
    public class InProcess
    {
    }
}
