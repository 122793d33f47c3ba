// Stand-in for Unity's engine: only the members the plug-in and Character use.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Unity sends OnDestroy to a component being destroyed.
        public static void Destroy(Object obj) => obj.Send("OnDestroy");

        // Unity finds its messages by name, private ones too.
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class MonoBehaviour : Object
    {
    }

    public class GameObject : Object
    {
        public int layer { get; set; }

        // Unity creates the component and sends it Awake.
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.Send("Awake");
            return component;
        }
    }
}
