namespace SydaTia.Game
{
    /// <summary>
    /// A finished main task and whether its reward was claimed.
    /// </summary>
    public class MainTaskItemData
    {
        public int taskId;
        public bool isRewardClaimed;
    }
}
