namespace Ixberex
{
    /// <summary>
    /// Random numbers as UnityEngine.Random gives them: the int max is exclusive, the float max inclusive.
    /// </summary>
    public static class RandomHelper
    {
        public static int Range(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        public static float Range(float min, float max)
        {
            return UnityEngine.Random.Range(min, max);
        }
    }
}
