// Stand-in for prefab assets: a prefab is built from its script, with a child for each serialized component/GameObject field.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Prefabs
    {
        // Prefab name -> class name, where they differ.
        public static readonly Dictionary<string, string> ClassOf = new Dictionary<string, string>
        {
            { "PVZ_VIPbuy", "PVZ_windowVipBuy" },
            { "PVZ_plantChoose", "PVZ_windowPlantChoose" },
            { "bgm", "AudioSource" },
            { "otherSound", "AudioSource" },
            { "PVZ_messagebox_lineError", "PVZ_messagebox_errorLine" },
        };

        const int MaxDepth = 3;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // A new prefab asset (not in the scene) for that prefab name, or null when no component class has that name.
        internal static GameObject Build(string prefabName)
        {
            string className;
            Type type = FindType(ClassOf.TryGetValue(prefabName, out className) ? className : prefabName);
            if (type == null) return null;
            GameObject go = new GameObject(prefabName, true);
            if (DerivesFrom(type, "NGUI_windowBase"))
            {
                Type panel = FindType("UIPanel");
                if (panel != null) go.AddComponent(panel);
            }
            Component main = AddPart(go, type);
            if (main != null) Fill(main, 1, new HashSet<Type> { type });
            return go;
        }

        static Component AddPart(GameObject go, Type type)
        {
            Component c = type == typeof(Transform) ? go.tr : go.GetComponent(type) ?? go.AddComponent(type);
            if ((DerivesFrom(type, "NGUI_buttonBase") || DerivesFrom(type, "UIButtonColor") || DerivesFrom(type, "UIImageButton"))
                && go.GetComponent<Collider>() == null)
                go.AddComponent<BoxCollider>();
            return c;
        }

        // A child named after each serialized GameObject/component field (window links stay null), filled the same way.
        static void Fill(Component owner, int depth, HashSet<Type> path)
        {
            foreach (FieldInfo f in Serialization.Fields(owner.GetType()))
            {
                Type t = f.FieldType;
                if (f.IsDefined(typeof(HideInInspector), false) || !(f.GetValue(owner) is null)) continue;
                bool isObject = t == typeof(GameObject);
                if (!isObject && (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Component)
                    || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || DerivesFrom(t, "NGUI_windowBase") || path.Contains(t)))
                    continue;
                GameObject child = new GameObject(f.Name, true);
                child.tr.Attach(owner.transform);
                if (isObject) { f.SetValue(owner, child); continue; }
                Component part = AddPart(child, t);
                f.SetValue(owner, part);
                if (part != null && depth < MaxDepth)
                {
                    path.Add(t);
                    Fill(part, depth + 1, path);
                    path.Remove(t);
                }
            }
        }

        static bool DerivesFrom(Type t, string baseName)
        {
            for (; t != null; t = t.BaseType) if (t.Name == baseName) return true;
            return false;
        }

        // A non-abstract component class of that name in the loaded assemblies (the game's "Game" among them).
        internal static Type FindType(string name)
        {
            Type found;
            lock (types) if (types.TryGetValue(name, out found)) return found;
            List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            List<AssemblyName> refs = new List<AssemblyName> { new AssemblyName("Game") };
            if (Assembly.GetEntryAssembly() != null) refs.AddRange(Assembly.GetEntryAssembly().GetReferencedAssemblies());
            foreach (AssemblyName an in refs)
            {
                try { Assembly a = Assembly.Load(an); if (!assemblies.Contains(a)) assemblies.Add(a); }
                catch (Exception) { }
            }
            string engine = typeof(Component).Assembly.GetName().Name;
            foreach (Assembly a in assemblies)
            {
                if (a.GetName().Name != engine && !Array.Exists(a.GetReferencedAssemblies(), r => r.Name == engine)) continue;
                Type[] all;
                try { all = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type t in all)
                    if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
                    {
                        lock (types) types[name] = t;
                        return t;
                    }
            }
            lock (types) types[name] = null;
            return null;
        }
    }
}
