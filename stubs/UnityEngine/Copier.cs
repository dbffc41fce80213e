// Stand-in for the Unity engine (not Unity; it draws nothing): Instantiate's copy of a hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    static class Copier
    {
        /// <summary>
        /// Copies the whole hierarchy with every component and its serialized fields (public or
        /// [SerializeField] in the game's scripts, all but the engine's own links in the engine's),
        /// points references that lead inside the copy at the copies, gives every copied Button
        /// its own empty onClick, and names the copy "name(Clone)".
        /// </summary>
        internal static GameObject Copy(GameObject original, Transform parent, bool wake = true)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyTree(original, map, pairs);
            foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
            copy.name = original.name + "(Clone)";
            if (parent != null) copy.transform.Attach(parent);
            if (wake) Engine.Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var copy = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.active = original.active;
            map[original] = copy;
            foreach (Component c in original.components)
            {
                Component twin = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform))
                {
                    twin.owner = copy;
                    copy.components.Add(twin);
                }
                map[c] = twin;
                pairs.Add(new KeyValuePair<Component, Component>(c, twin));
            }
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, map, pairs).transform.Attach(copy.transform);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute)) || field.IsInitOnly) continue;
                    if (!engine && !field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                    object value = field.GetValue(from);
                    // Every plain UnityEvent in the copy starts with no listeners, unlike Unity,
                    // which keeps the listeners set in the editor; a UnityEvent<T0>, such as a
                    // Slider's onValueChanged, is not renewed here, so the copy shares the
                    // original's listeners, unlike Unity, where each clone gets its own event.
                    if (value is UnityEvent) value = new UnityEvent();
                    else if (value is Object obj && map.TryGetValue(obj, out Object twin)) value = twin;
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object item && map.TryGetValue(item, out Object itemTwin)) copy.SetValue(itemTwin, i);
                        value = copy;
                    }
                    field.SetValue(to, value);
                }
        }
    }
}
