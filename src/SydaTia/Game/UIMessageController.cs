/*
 * A TMonoSingleton component whose Init method has an empty body.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class UIMessageController : TMonoSingleton<UIMessageController>
    {
        public void Init()
        {
        }
    }
}
