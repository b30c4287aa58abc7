// A stand-in for the Unity engine's Object and ScriptableObject, not Unity itself.
namespace UnityEngine
{
    /// <summary>
    /// Base class of the objects the engine holds.
    /// </summary>
    public class Object
    {
    }

    /// <summary>
    /// A data asset that lives apart from scene objects.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }
}
