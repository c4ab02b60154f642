// Stand-in for the local-notification SDK's NotificationMgr: notifications are written to the log.
namespace Ixberex
{
    public class NotificationMgr : TMonoSingleton<NotificationMgr>
    {
        /// <summary>
        /// A notification at the hour of day, repeated every repeatMinutes when repeat is set.
        /// </summary>
        public void SendNotification(string title, string msg, int hour, bool repeat, int repeatMinutes)
        {
            Log.i("[Notification] {0:D2}:00 {1} - {2} (repeat {3}, every {4} min)", hour, title, msg, repeat, repeatMinutes);
        }

        public void CleanNotification()
        {
            Log.i("[Notification] cleared");
        }
    }
}
