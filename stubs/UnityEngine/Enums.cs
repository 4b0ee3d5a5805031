// Stand-in for the engine's input key codes and the Space used by Transform.Translate/Rotate.
namespace UnityEngine
{
    public enum KeyCode
    {
        Return = 13
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }
}
