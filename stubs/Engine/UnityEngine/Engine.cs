// Stand-in for Unity's player loop: the scene, the frame loop and the lifecycle, with the host's API (Frame, Run, Quit, Reset).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, double>> toDestroy = new List<KeyValuePair<Object, double>>();

        internal sealed class InvokeCall
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal double due;
            internal float rate;
            internal int frame;
            internal bool cancelled;
        }

        // One frame: time, pending Starts, FixedUpdate, Update, Invokes and coroutines, LateUpdate, end-of-frame destruction.
        public static void Frame(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.destroyed || mb.started || !mb.live) continue;
                    any = true;
                    mb.started = true;
                    Messages.CallLifecycle(mb, "Start");
                }
                if (!any) break;
            }
            // FixedUpdate runs exactly once per frame here, whatever deltaTime is, while Unity
            // runs it zero or more times per frame on a fixed timestep.
            CallAll("FixedUpdate");
            CallAll("Update");
            RunInvokes();
            RunCoroutines();
            CallAll("LateUpdate");
            RunDestroys();
            behaviours.RemoveAll(mb => mb.destroyed);
        }

        // Set by the host: true while other work that a frame will hand on is in flight (a chat link, say); Run awaits it as it does WWW.
        public static Func<bool> busy;

        // Frames for that much game time, then more while replies are in flight or waited for (up to 15 s of real time).
        // While the work is in flight no game time passes, however long the server takes; a frame after the last
        // reply lets what it opened start.
        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-3);
            for (int i = 0; i < frames; i++) Frame(deltaTime);
            Stopwatch clock = Stopwatch.StartNew();
            bool awaited = false;
            while (clock.Elapsed.TotalSeconds < 15)
            {
                bool inFlight = WWW.inFlight > 0 || (busy != null && busy());
                bool justDone = Interlocked.Exchange(ref WWW.completed, 0) != 0;
                if (!inFlight && !justDone && !WaitingOnWWW()) break;
                if (inFlight) Thread.Sleep(5);
                Frame(0f);
                awaited = true;
            }
            if (awaited) Frame(0f);
        }

        static bool WaitingOnWWW()
        {
            foreach (Coroutine co in coroutines)
                if (!co.done && co.waitWWW != null) return true;
            return false;
        }

        // OnApplicationQuit on every behaviour.
        public static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed) Messages.CallLifecycle(mb, "OnApplicationQuit");
        }

        // Empties the scene without messages and resets time, caches and the host's settable values.
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) MarkDestroyed(root);
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            Interlocked.Exchange(ref WWW.completed, 0);
            Time.Reset();
            Resources.ClearCache();
            PlayerPrefs.Unload();
            Screen.width = 960;
            Screen.height = 640;
            Input.mousePosition = Vector3.zero;
            busy = null;
            Application.platform = RuntimePlatform.WindowsPlayer;
            Application.runInBackground = false;
            AudioListener.volume = 1f;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            go.activeState = false;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.tr.children) MarkDestroyed(child.go);
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.live) Messages.CallLifecycle(mb, message);
        }

        static void RunInvokes()
        {
            foreach (InvokeCall ic in invokes.ToArray())
            {
                if (ic.cancelled || ic.owner.destroyed) { ic.cancelled = true; continue; }
                if (Time.frameCount <= ic.frame || Time.now < ic.due - 1e-4) continue;
                if (ic.rate > 0) ic.due += ic.rate; else ic.cancelled = true;
                if (!Messages.SendTo(ic.owner, ic.methodName, null))
                    Debug.LogError("Trying to Invoke method: " + ic.owner.GetType().Name + "." + ic.methodName + " couldn't be called.");
            }
            invokes.RemoveAll(ic => ic.cancelled);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (co.Ready) co.Step();
            }
            coroutines.RemoveAll(co => co.done);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            toDestroy.Add(new KeyValuePair<Object, double>(obj, Time.now + Math.Max(0f, t)));
        }

        static void RunDestroys()
        {
            for (int pass = 0; pass < 10 && toDestroy.Count > 0; pass++)
            {
                List<Object> due = new List<Object>();
                toDestroy.RemoveAll(p => { if (p.Value > Time.now + 1e-4) return false; due.Add(p.Key); return true; });
                if (due.Count == 0) break;
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed || obj.dying) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null) DestroyGameObject(go);
            else if (comp is Transform) Debug.LogError("Destroying the transform component is not allowed; destroy its GameObject.");
            else if (comp != null) DestroyComponent(comp);
            else obj.destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject g in tree)
            {
                g.dying = true;
                g.activeState = false;
                foreach (Component c in g.components) c.dying = true;
            }
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.live) { mb.live = false; Messages.CallLifecycle(mb, "OnDisable"); }
                }
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.awoken && !mb.destroyed) Messages.CallLifecycle(mb, "OnDestroy");
                }
            go.tr.Attach(null);
            roots.Remove(go);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components) { c.destroyed = true; Forget(c as MonoBehaviour); }
                g.destroyed = true;
            }
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            if (go.destroyed || go.dying) return;
            tree.Add(go);
            foreach (Transform child in go.tr.children.ToArray()) Collect(child.go, tree);
        }

        static void DestroyComponent(Component c)
        {
            c.dying = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.live) { mb.live = false; Messages.CallLifecycle(mb, "OnDisable"); }
                if (mb.awoken && !mb.destroyed) Messages.CallLifecycle(mb, "OnDestroy");
            }
            if (c.go != null) c.go.components.Remove(c);
            c.destroyed = true;
            Forget(mb);
        }

        // Ends a behaviour's coroutines and pending invokes.
        static void Forget(MonoBehaviour mb)
        {
            if (mb == null) return;
            foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
            foreach (InvokeCall ic in invokes) if (ic.owner == mb) ic.cancelled = true;
        }

        // Sends Awake/OnEnable or OnDisable to a subtree whose activeInHierarchy changed.
        internal static void RefreshActive(GameObject go)
        {
            if (go.destroyed) return;
            bool now = go.activeInHierarchy;
            if (now != go.activeState)
            {
                go.activeState = now;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    if (go.activeState != now) break;
                    if (now) Activate(mb);
                    else
                    {
                        foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
                        UpdateLive(mb);
                    }
                }
            }
            foreach (Transform child in go.tr.children.ToArray()) RefreshActive(child.go);
        }

        // Awake (once) and OnEnable for a behaviour whose GameObject is active.
        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Messages.CallLifecycle(mb, "Awake");
            }
            UpdateLive(mb);
        }

        // OnEnable/OnDisable when "awake, active and enabled" changes.
        internal static void UpdateLive(MonoBehaviour mb)
        {
            bool target = mb.awoken && !mb.destroyed && mb.enabledFlag && mb.go.activeInHierarchy;
            if (target == mb.live) return;
            mb.live = target;
            Messages.CallLifecycle(mb, target ? "OnEnable" : "OnDisable");
        }

        internal static void SetAsset(GameObject go, bool asset)
        {
            go.isAsset = asset;
            foreach (Transform child in go.tr.children) SetAsset(child.go, asset);
        }
    }
}
