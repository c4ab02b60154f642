namespace SydaTia.Game
{
    /// <summary>
    /// What TaskItem needs of a checker whose target type it does not know.
    /// </summary>
    public interface IConditionChecker
    {
        void Init(string targetValue);
        bool IsFinished();
    }
}
