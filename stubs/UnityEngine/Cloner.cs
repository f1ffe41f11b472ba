// Stand-in for the cloning behind Unity's Object.Instantiate (outside code, not in the repository).
// It clones a GameObject with its children and components and copies the fields Unity serializes: public instance
// fields, not readonly, [NonSerialized] or delegate fields. Values are copied when they are of a value type, string,
// UnityEngine.Object, or array or List<T> of those. A reference to an object or component inside the cloned tree
// points to its clone. Other fields keep the new instance's own initial values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static Dictionary<Type, List<FieldInfo>> sFields = new Dictionary<Type, List<FieldInfo>>();

        // The clone is "<name>(Clone)", a scene root with the original's local position, rotation and scale, active
        // if the original is activeSelf; it gets Awake and OnEnable at once.
        internal static Object Clone(Object original)
        {
            GameObject source = (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            }
            Engine.MakeLive(copy);
            if (copy.mActiveSelf)
                Engine.ActivationChanged(copy, true);
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, true);
            map[source] = copy;
            copy.mActiveSelf = source.mActiveSelf;
            Transform from = source.transform;
            Transform to = copy.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (!ReferenceEquals(parent, null))
                to.SetParentRaw(parent);
            foreach (Component c in source.mComponents)
            {
                if (c is Transform)
                    continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                Behaviour b = c as Behaviour;
                if (!ReferenceEquals(b, null))
                    ((Behaviour)cc).mEnabled = b.mEnabled;
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in from.mChildren)
                CopyTree(child.gameObject, to, map);
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
        }

        private static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null)
                return null;
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                    copy.SetValue(CopyValue(source.GetValue(i), type.GetElementType(), map), i);
                return copy;
            }
            if (IsList(type))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    copy.Add(CopyValue(item, type.GetGenericArguments()[0], map));
                return copy;
            }
            return value;
        }

        // The fields Unity would keep, of this type and its bases below Component / MonoBehaviour.
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields;
            if (sFields.TryGetValue(type, out fields))
                return fields;
            fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType))
                        fields.Add(f);
                }
            }
            sFields[type] = fields;
            return fields;
        }

        internal static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsSerializable(Type type)
        {
            if (typeof(Delegate).IsAssignableFrom(type))
                return false;
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
                return true;
            if (type.IsArray)
                return type.GetArrayRank() == 1 && IsElement(type.GetElementType());
            if (IsList(type))
                return IsElement(type.GetGenericArguments()[0]);
            return false;
        }

        private static bool IsElement(Type type)
        {
            return !type.IsArray && !IsList(type) && IsSerializable(type);
        }
    }
}
