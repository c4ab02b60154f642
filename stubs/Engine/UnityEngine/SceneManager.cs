// Stand-in for Unity's UnityEngine.SceneManagement: one scene, never reloaded.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
