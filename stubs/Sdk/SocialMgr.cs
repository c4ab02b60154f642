// Stand-in for the share SDK's SocialMgr: a share is written to the log.
namespace Ixberex
{
    public class SocialMgr : TSingleton<SocialMgr>
    {
        public void ShareTextWithURL(string title, string desc, string url)
        {
            Log.i("[Share] {0} | {1} | {2}", title, desc, url);
        }
    }
}
