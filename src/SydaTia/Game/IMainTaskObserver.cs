/*
 * Callback told when a TaskItem changes state.
 */
namespace SydaTia.Game
{
    public interface IMainTaskObserver
    {
        void OnTaskStateChanged(TaskItem task);
    }
}
