// Stand-in for Spine's Spine.Skeleton: keeps the chosen skin; there are no bones or slots to pose.
namespace Spine
{
    public class Skeleton
    {
        string m_SkinName;

        public void SetSkin(string skinName)
        {
            m_SkinName = skinName;
        }

        public void SetToSetupPose()
        {
        }
    }
}
