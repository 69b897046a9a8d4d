// Stand-in for what Unity's serializer does to a script's fields: empty arrays, lists and strings, copies on Instantiate,
// and the blank objects a scene file would have placed in a script's still-empty references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t.Assembly != engine; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags)) yield return f;
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        public static void InitEmpty(object target) { InitEmpty(target, 0); }

        static void InitEmpty(object target, int depth)
        {
            // Nested serializable classes get their empty values only down to depth 6 below the
            // target, so a class created at depth 7 keeps null fields. Unity's serializer goes
            // down to its depth limit of 10.
            if (depth > 6) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (!IsSerialized(f) || f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                object value = null;
                if (t == typeof(string)) value = "";
                else if (t.IsArray && t.GetArrayRank() == 1) value = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
                else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
                         && t.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(t))
                {
                    value = Activator.CreateInstance(t);
                    InitEmpty(value, depth + 1);
                }
                if (value != null) f.SetValue(target, value);
            }
        }

        public static void CopyCollections(Component copy)
        {
            for (Type t = copy.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    // Every instance field is walked here, serialized or not, and so are fields of
                    // engine base classes. Unity's Instantiate carries over only serialized
                    // fields.
                    if (f.IsStatic || f.IsInitOnly || f.IsLiteral) continue;
                    object value = f.GetValue(copy);
                    if (value == null || value is Object || value is string || value is Delegate || f.FieldType.IsValueType) continue;
                    if (value is Array a) f.SetValue(copy, OwnElements((IList)a.Clone()));
                    else if (value is IList list && value.GetType().IsGenericType) f.SetValue(copy, OwnElements((IList)Activator.CreateInstance(value.GetType(), list)));
                    else if (value is Events.UnityEventBase) f.SetValue(copy, Activator.CreateInstance(value.GetType(), true));
                    else if (value.GetType().Assembly == engine) f.SetValue(copy, CloneHolder(value));
                }
        }

        // A copied list's elements of a plain serializable class are the copy's own, as Unity's serializer copies them.
        static IList OwnElements(IList list)
        {
            // Elements are copied one level deep only, so a list or class nested inside an element
            // stays shared between original and copy. Unity's copy duplicates the whole serialized
            // tree.
            for (int i = 0; i < list.Count; i++)
                if (IsPlain(list[i])) list[i] = memberwiseClone.Invoke(list[i], null);
            return list;
        }

        static bool IsPlain(object value)
        {
            return value != null && !(value is Object) && !(value is string) && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false);
        }

        static object CloneHolder(object value)
        {
            object copy = memberwiseClone.Invoke(value, null);
            foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsInitOnly && !(f.GetValue(copy) is IList)) continue;
                object v = f.GetValue(copy);
                if (v is Array a) f.SetValue(copy, a.Clone());
                else if (v is IList list && v.GetType().IsGenericType) f.SetValue(copy, Activator.CreateInstance(v.GetType(), list));
            }
            return copy;
        }

        public static void Remap(Object target, Dictionary<Object, Object> map)
        {
            if (target is GameObject) return;
            RemapFields(target, map);
        }

        static void RemapFields(object target, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsStatic || f.IsLiteral) continue;
                    object value = f.GetValue(target);
                    // References are remapped in direct fields and in list elements, recursing
                    // into plain list elements. A field that holds a serializable class directly
                    // is not entered, so references inside it keep naming the original hierarchy.
                    // Unity remaps those too.
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(target, mapped);
                    else if (value is IList list && !(value is string))
                        for (int i = 0; i < list.Count; i++)
                            if (list[i] is Object e && map.TryGetValue(e, out Object m)) list[i] = m;
                            else if (IsPlain(list[i])) RemapFields(list[i], map);
                }
        }

        // A field the inspector hides is one no scene file sets: it stays empty for the code to set.
        public static void FillReferences(object target, Dictionary<Type, Object> placeholders)
        {
            if (target is Component component) Companions(component, placeholders);
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (!IsSerialized(f) || !typeof(Object).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(HideInInspector), false)) continue;
                // A destroyed object compares equal to null, so such a reference is replaced with
                // a placeholder. Unity keeps it as a missing reference.
                if (f.GetValue(target) is Object current && current != null) continue;
                bool part = target is Component && SceneManagement.SceneTable.parts.Any(r => r.script.IsInstanceOfType(target) && r.field == f.Name);
                Transform row = target is Component holder && (part || f.FieldType.Assembly == engine && (typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(GameObject) || f.FieldType == typeof(Object)))
                    ? Content(holder.transform, f.Name + " row") : null; // a row of its own, so that hiding the field's parent hides that row only
                Object value = part ? (Object)Blank(f.FieldType, f.Name, row, placeholders) : Placeholder(f.FieldType, f.Name, placeholders, row);
                if (value != null) f.SetValue(target, value);
            }
        }

        // The scripts beside a script on its object come first, so that its fields of their types name them, as a scene's do.
        static void Companions(Component component, Dictionary<Type, Object> placeholders)
        {
            foreach (var row in SceneManagement.SceneTable.companions)
                if (row.Key.IsInstanceOfType(component))
                    foreach (Type script in row.Value)
                        if (component.gameObject.GetComponent(script) == null)
                        {
                            Component beside = component.gameObject.AddComponent(script, false);
                            if (!placeholders.ContainsKey(script)) placeholders[script] = beside;
                            FillReferences(beside, placeholders);
                            ApplyLayout(beside, placeholders);
                        }
        }

        public static void ApplyLayout(Component target, Dictionary<Type, Object> placeholders) { ApplyLayout(target, target.transform, placeholders); }

        static void ApplyLayout(object target, Transform owner, Dictionary<Type, Object> placeholders)
        {
            foreach (var prefab in SceneManagement.SceneTable.fieldPrefabs)
            {
                if (!prefab.Key.script.IsInstanceOfType(target)) continue;
                var go = (GameObject)Fields(target.GetType()).First(x => x.Name == prefab.Key.field).GetValue(target);
                foreach (Type script in prefab.Value)
                    if (go.GetComponent(script) == null) EngineLoop.FillPlaceholder(go.AddComponent(script, false));
            }
            string scene = SceneManagement.SceneManager.GetActiveScene().name;
            foreach (var row in SceneManagement.SceneTable.counts.Where(r => r.scene == null || r.scene == scene))
            {
                if (!row.script.IsInstanceOfType(target)) continue;
                object value = Value(target, row.field, out FieldInfo f);
                int count = row.count;
                if (value is Transform parent)
                {
                    while (parent.childCount < count)
                        Blank(row.child ?? typeof(Transform), f.Name + parent.childCount, parent, placeholders);
                    continue;
                }
                Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
                var list = new List<object>(((IEnumerable)value).Cast<object>());
                if (list.Count >= count) continue;
                Transform content = list.Count < count ? Content(owner, f.Name) : null;
                while (list.Count < count) list.Add(Blank(element, f.Name + list.Count, content, placeholders, row.child));
                if (f.FieldType.IsArray)
                {
                    Array array = Array.CreateInstance(element, count);
                    for (int i = 0; i < count; i++) array.SetValue(list[i], i);
                    f.SetValue(target, array);
                }
                else
                {
                    var l = (IList)value;
                    for (int i = l.Count; i < count; i++) l.Add(list[i]);
                }
            }
            foreach (var row in SceneManagement.SceneTable.values)
            {
                if (!row.Key.IsInstanceOfType(target)) continue;
                FieldInfo f = Fields(target.GetType()).First(x => x.Name == row.Value.Key);
                if (f.GetValue(target) is string text)
                {
                    if (text == "") f.SetValue(target, row.Value.Value[0]);
                    continue;
                }
                var l = (IList)f.GetValue(target);
                if (l.Count == 0) foreach (object item in row.Value.Value) l.Add(item);
            }
            foreach (var row in SceneManagement.SceneTable.each)
            {
                if (!row.script.IsInstanceOfType(target)) continue;
                object value = Value(target, row.field, out FieldInfo _);
                var l = value is Transform parent ? parent.children.Select(c => (object)c.gameObject).ToList() : value as IList ?? new List<object> { value };
                for (int i = 0; i < l.Count && i < row.values.Length; i++) SetMember(l[i], row.member, row.values[i]);
            }
        }

        // A row's field, or one element of its list ("listTab[0]"); an object stands for its transform, whose children the row counts.
        static object Value(object target, string field, out FieldInfo f)
        {
            int open = field.IndexOf('[');
            string name = open < 0 ? field : field.Substring(0, open);
            f = Fields(target.GetType()).First(x => x.Name == name);
            object value = f.GetValue(target);
            if (open >= 0) value = ((IList)value)[int.Parse(field.Substring(open + 1, field.Length - open - 2))];
            return open >= 0 && value is GameObject go ? go.transform : value;
        }

        static void SetMember(object element, string member, object value)
        {
            if (member == "activeSelf")
            {
                (element as GameObject ?? ((Component)element).gameObject).SetActive((bool)value);
                return;
            }
            var holders = new List<object> { element };
            if (element is GameObject go) holders.AddRange(go.components);
            int dot = member.IndexOf('.');
            if (dot > 0)
            {
                string part = member.Substring(0, dot);
                holders = (element as GameObject ?? ((Component)element).gameObject).components.Where(c => c.GetType().Name == part).Cast<object>().ToList();
                member = member.Substring(dot + 1);
            }
            foreach (object holder in holders)
            {
                FieldInfo f = holder.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) { f.SetValue(holder, value); return; }
                PropertyInfo p = holder.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
                if (p != null && p.CanWrite) { p.SetValue(holder, value); return; }
            }
        }

        // The object a list's elements (or a field's blank) sit under, as a scene's rows sit under their content, apart from the holder's other parts.
        static Transform Content(Transform owner, string field)
        {
            var content = new GameObject(field) { autoComponents = true }.transform;
            content.SetParent(owner, false);
            return content;
        }

        // One element of a list that the layout sets: a blank object of its own, under the list's content.
        static object Blank(Type type, string name, Transform owner, Dictionary<Type, Object> placeholders, Type script = null)
        {
            if (!typeof(Object).IsAssignableFrom(type))
            {
                object value = type == typeof(string) ? "" : Activator.CreateInstance(type);
                if (!type.IsValueType && type != typeof(string))
                {
                    InitEmpty(value);
                    ApplyLayout(value, owner, placeholders);
                }
                return value;
            }
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject) && type != typeof(Object))
                return Placeholder(type, name, new Dictionary<Type, Object>());
            var go = new GameObject(name) { autoComponents = true };
            go.SetActive(false);
            go.transform.SetParent(owner, false);
            if (script != null && (type == typeof(GameObject) || type == typeof(Object))) EngineLoop.FillPlaceholder(go.AddComponent(script, false));
            if (type == typeof(GameObject) || type == typeof(Object)) return go; // off, as the marks and panels such lists hold are until the code turns one on
            Object made = go;
            if (typeof(Transform).IsAssignableFrom(type)) made = go.transform;
            else if (typeof(Component).IsAssignableFrom(type)) made = go.AddComponent(type, false);
            if (type.Assembly != engine) EngineLoop.FillPlaceholder((Component)made);
            go.SetActive(true);
            return made;
        }

        // A field of an engine type gets a blank object of its own under the script's object, as a scene file gives each field
        // its own object; a field of one of the game's scripts shares one per scene, an asset as a blank prefab is: such a
        // field names a prefab or a part the scene leaves empty (the parts a scene holds live come from the scene table).
        internal static Object Placeholder(Type type, string name, Dictionary<Type, Object> placeholders, Transform owner = null)
        {
            bool shared = type.Assembly != engine;
            if (shared && placeholders.TryGetValue(type, out Object found) && found != null) return found;
            if (type.IsAbstract && type != typeof(Object) || type.ContainsGenericParameters) return null;
            Object made;
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                made = new GameObject(name) { autoComponents = true };
                ((GameObject)made).SetActive(false);
                ((GameObject)made).transform.SetParent(owner, false);
            }
            else if (typeof(Transform).IsAssignableFrom(type))
            {
                made = new GameObject(name) { autoComponents = true }.transform;
                ((Transform)made).SetParent(owner, false);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, shared) { autoComponents = true };
                if (!shared) go.transform.SetParent(owner, false);
                made = go.AddComponent(type, false);
                if (shared) placeholders[type] = made;
                FillReferences(made, placeholders);
                ApplyLayout((Component)made, placeholders);
                go.ActivateNew();
                return made;
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                made = ScriptableObject.CreateInstance(type);
                if (shared) placeholders[type] = made;
                FillReferences(made, placeholders);
                return made;
            }
            else
            {
                if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
                made = (Object)Activator.CreateInstance(type, true);
                made.name = name;
            }
            if (shared) placeholders[type] = made;
            return made;
        }
    }
}
