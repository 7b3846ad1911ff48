// Stand-in for the Unity engine: the frame loop and scene loading that the engine runs, called by
// the host program (the example or a test), with time, input, screen and camera.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>The engine's part, driven by the host: scenes, frames, resets. Not Unity API.</summary>
    public static class Host
    {
        internal class Call
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public IEnumerator routine;
            public bool endOfFrame;
            public int frame;
            public Call(MonoBehaviour owner, string method, float due) { this.owner = owner; this.method = method; this.due = due; frame = Time.frameCount; }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>(), routines = new List<Call>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static bool loading;
        internal static string pendingLoad;
        static GameObject mouseTarget;
        static IDragHandler dragHandler;
        static Vector3 lastMouse;

        public static void Register(string scene, Action build) { scenes[scene] = build; }

        /// <summary>Builds a registered scene now; Awake and OnEnable follow once every object is made.</summary>
        public static void Load(string scene)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            loading = true;
            try { scenes[scene](); }
            finally { loading = false; }
            Application.loadedLevelName = scene;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Activate(go);
            FlushDestroys();
        }

        /// <summary>Turns an object made by the host into a prefab: kept out of the scene until instantiated.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.GetComponent<Transform>().GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.asset = true;
                objects.Remove(t.gameObject);
            }
            return go;
        }

        /// <summary>A fresh start: every object gone, time, input and devices back to their first state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            invokes.Clear(); routines.Clear(); destroys.Clear();
            pendingLoad = null; mouseTarget = null; dragHandler = null;
            Time.Reset(); Input.Reset(); GUI.labels.Clear(); AndroidJavaObject.Reset();
            EventSystem.current.SetSelectedGameObject(null);
            PlayerPrefs.Reload();
            Random.InitState(0);
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0; t < seconds; t += deltaTime) Frame(deltaTime);
        }

        /// <summary>One frame: Start, physics, mouse and pointer events, Update, invokes and coroutines, OnGUI, destroys, a level load.</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();
            for (List<MonoBehaviour> waiting; (waiting = Live().Where(b => !b.started).ToList()).Count > 0;)
                foreach (MonoBehaviour b in waiting)
                    if (!b.started && b.live) { b.started = true; b.Send("Start"); }
            Physics2D.Step(deltaTime);
            MouseEvents();
            PointerEvents();
            // Only Start, Update, OnGUI and the mouse messages are sent; Unity also calls
            // FixedUpdate and LateUpdate, which never run here.
            foreach (MonoBehaviour b in Live())
                if (b.started && b.live && b.enabled && b.gameObject.activeInHierarchy) b.Send("Update");
            foreach (Call c in invokes.Where(c => c.due <= Time.time).OrderBy(c => c.due).ToArray())
            {
                invokes.Remove(c);
                if (!c.owner.destroyed) c.owner.Send(c.method);
            }
            RunRoutines(false);
            GUI.labels.Clear();
            // OnGUI is sent once per frame; Unity sends it once per GUI event, usually for layout
            // and again for repaint.
            foreach (MonoBehaviour b in Live()) if (b.started) b.Send("OnGUI");
            RunRoutines(true);
            FlushDestroys();
            if (pendingLoad != null)
            {
                string scene = pendingLoad;
                pendingLoad = null;
                Load(scene);
            }
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(b => b.live && b.enabled).ToList();
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Call c in routines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { routines.Remove(c); continue; }
                bool due = endOfFrame ? c.endOfFrame : !c.endOfFrame && c.frame < Time.frameCount && c.due <= Time.time;
                if (due && !Step(c)) routines.Remove(c);
            }
        }

        internal static bool Step(Call c)
        {
            if (!c.routine.MoveNext()) return false;
            c.frame = Time.frameCount;
            c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
            // Only WaitForSeconds and WaitForEndOfFrame are told apart; any other yielded value, a
            // nested coroutine included, waits just one frame, where Unity would wait until that
            // coroutine finishes.
            c.due = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0f);
            return true;
        }

        static void MouseEvents()
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 world = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                RaycastHit2D[] hits = Physics2D.RaycastAll(world, Vector2.zero);
                mouseTarget = hits.Length == 0 ? null : hits.OrderBy(h => h.transform.GetComponent<SpriteRenderer>()?.sortingOrder ?? 0).Last().transform.gameObject;
                // Only OnMouseDown, OnMouseDrag and OnMouseUp are sent; Unity also sends
                // OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseUpAsButton.
                if (mouseTarget) mouseTarget.SendMessage("OnMouseDown");
            }
            else if (Input.GetMouseButton(0) && mouseTarget) mouseTarget.SendMessage("OnMouseDrag");
            if (Input.GetMouseButtonUp(0) && mouseTarget)
            {
                mouseTarget.SendMessage("OnMouseUp");
                mouseTarget = null;
            }
        }

        static void PointerEvents()
        {
            // The event data carries nothing set by this code, and only OnPointerDown and OnDrag
            // are sent; Unity's EventSystem fills in position and delta and also sends pointer up,
            // click, enter, exit and begin and end drag events.
            var data = new PointerEventData();
            if (Input.GetMouseButtonDown(0))
            {
                GameObject hit = objects.LastOrDefault(g => g.activeInHierarchy && g.transform is RectTransform rt && rt.Contains(Input.mousePosition)
                    && g.components.OfType<UI.Graphic>().Any(gr => gr.raycastTarget));
                Handler<IPointerDownHandler>(hit)?.OnPointerDown(data);
                dragHandler = Handler<IDragHandler>(hit);
            }
            else if (Input.GetMouseButton(0) && dragHandler as Object && Input.mousePosition != lastMouse)
                dragHandler.OnDrag(data);
            if (!Input.GetMouseButton(0)) dragHandler = null;
            lastMouse = Input.mousePosition;
        }

        static T Handler<T>(GameObject hit) where T : class
        {
            for (Transform t = hit ? hit.transform : null; t != null; t = t.parent)
                if (t.GetComponent<T>() is T handler) return handler;
            return null;
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (loading || b.gameObject.asset || !b.gameObject.activeInHierarchy || b.live || !b.enabled || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; b.Send("Awake"); }
            if (b.gameObject.activeInHierarchy && !b.destroyed) { b.live = true; b.Send("OnEnable"); }
        }

        internal static void Activate(GameObject go)
        {
            if (loading || go.asset || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) Wake(b);
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void Destroy(Object obj, float t) { if (obj) destroys.Add((obj, Time.time + t)); }

        static void FlushDestroys()
        {
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToArray())
            {
                destroys.Remove(d);
                if (d.obj is GameObject go) DestroyNow(go);
                else if (d.obj is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
            }
        }

        /// <summary>
        /// Destroyed objects get no OnDisable or OnDestroy here, which Unity sends to their
        /// scripts.
        /// </summary>
        static void DestroyNow(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            go.transform.parentTransform?.children.Remove(go.transform);
            objects.Remove(go);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Time moves by exactly the given step and there is no timeScale, which Unity has.
        /// </summary>
        internal static void Advance(float dt) { deltaTime = unscaledDeltaTime = dt; time += dt; realtimeSinceStartup += dt; frameCount++; }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0; frameCount = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Input for the coming frame is set by the host; button down and up hold for one frame.</summary>
    public static class Input
    {
        /// <summary>Set by the host: the primary button or finger is held.</summary>
        public static bool mouseHeld;
        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Vector3 acceleration { get; set; }
        public static DeviceOrientation deviceOrientation { get; set; }
        static bool held, down, up;

        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        internal static void NextFrame() { down = mouseHeld && !held; up = !mouseHeld && held; held = mouseHeld; }
        internal static void Reset()
        {
            mouseHeld = held = down = up = false;
            mousePosition = acceleration = Vector3.zero;
            touches = new Touch[0];
            deviceOrientation = DeviceOrientation.Portrait;
        }
    }

    /// <summary>A portrait phone screen, 600 by 1000 pixels.</summary>
    public static class Screen
    {
        public static int width { get { return 600; } }
        public static int height { get { return 1000; } }
    }

    /// <summary>The orthographic main camera at (0, 0, -10), size 5: the screen shows 6 by 10 world units.</summary>
    public class Camera : Behaviour
    {
        static Camera main_;
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                if (main_) return main_;
                // With no camera, one is made at first use and kept across loads; Unity's
                // Camera.main gives null when no enabled camera is tagged MainCamera.
                var go = new GameObject("Main Camera");
                go.keep = true;
                go.transform.position = new Vector3(0, 0, -10);
                return main_ = go.AddComponent<Camera>();
            }
        }
        float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// Settable here, so a host can move the saved preferences; in Unity the path is read-only.
        /// </summary>
        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin");
        /// <summary>The scene the host registered under this name is built at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.pendingLoad = name; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
