// Stand-in for the engine's input key codes and the Space used by Transform.Translate/Rotate.
namespace UnityEngine
{
    public enum KeyCode
    {
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }
}
