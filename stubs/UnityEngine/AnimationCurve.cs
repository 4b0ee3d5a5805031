// Stand-in for the engine's AnimationCurve: nothing gives it keys, so every curve is empty and, as in the
// engine, an empty curve evaluates to 0.
namespace UnityEngine
{
    public class AnimationCurve
    {
        public float Evaluate(float time)
        {
            return 0f;
        }
    }
}
