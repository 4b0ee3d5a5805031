// Stand-in for the engine's Sprite: a named image asset (no pixels).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
