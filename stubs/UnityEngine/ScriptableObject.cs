// Stand-in for UnityEngine.ScriptableObject (Unity itself cannot run here).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }
}
