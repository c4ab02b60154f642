namespace SydaTia.Game
{
    /// <summary>
    /// What TaskItem needs of a reward handler whose value type it does not know.
    /// </summary>
    public interface IRewardHandler
    {
        void Init(string targetValue);
        void OnRewardClaimed();
    }
}
