// Stand-in for the Unity editor's inspector: the host sets a script's fields by name, as a scene
// file would.
using System.Reflection;

namespace UnityEngine
{
    public static class Inspector
    {
        internal const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Sets the field of that name on the component and returns the component.
        /// </summary>
        public static T Set<T>(this T component, string field, object value) where T : Component
        {
            component.GetType().GetField(field, Fields).SetValue(component, value);
            return component;
        }
    }
}
