// Stand-in for the Unity engine (not Unity's code): objects, components, the hierarchy and the
// life cycle, with only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string ownName = "";
        internal bool destroyed;
        public virtual string name { get { return ownName; } set { ownName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            // Anything other than a GameObject is returned as it is, while Unity's Instantiate
            // makes a copy.
            if (go == null) return original;
            GameObject clone = go.Clone(null);
            clone.name = go.name + "(Clone)";
            Player.roots.Add(clone);
            if (clone.activeInHierarchy) clone.AwakeAll();
            return clone;
        }

        /// <summary>Done at the end of the step, as in Unity.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Player.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool keep;
        private bool ownActiveSelf = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string theName) : this(theName, false, false) { }
        internal GameObject(string theName, bool theIsUi, bool theIsAsset)
        {
            name = theName;
            isAsset = theIsAsset;
            Attach(theIsUi ? new RectTransform() : new Transform());
            if (!theIsAsset) Player.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return ownActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !ownActiveSelf) return false;
                Transform parentTra = transform.parent;
                return parentTra == null ? !isAsset : parentTra.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            ownActiveSelf = value;
            // Only Awake runs, for behaviours not yet awoken, and no OnEnable is called here or in
            // AddComponent, as Unity would.
            if (activeInHierarchy) AwakeAll();
        }

        public Component AddComponent(Type componentType)
        {
            Component comp = (Component)Activator.CreateInstance(componentType);
            Attach(comp);
            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb != null && activeInHierarchy) mb.RunAwake();
            return comp;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() where T : class
        {
            foreach (Component comp in components)
            {
                if (comp is T) return comp as T;
            }
            return null;
        }

        internal void Attach(Component comp)
        {
            comp.gameObject = this;
            components.Add(comp);
        }

        internal void AwakeAll()
        {
            foreach (Component comp in components.ToArray())
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && !mb.awoken && activeInHierarchy) mb.RunAwake();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy) child.gameObject.AwakeAll();
            }
        }

        internal GameObject Clone(Transform theParent)
        {
            GameObject clone = (GameObject)MemberwiseClone();
            clone.components = new List<Component>();
            clone.isAsset = false;
            clone.keep = false;
            foreach (Component comp in components)
            {
                Component compClone = comp.CloneFor(clone);
                clone.components.Add(compClone);
            }
            Transform cloneTra = clone.transform;
            cloneTra.ownParent = theParent;
            foreach (Transform child in transform.children)
            {
                cloneTra.children.Add(child.gameObject.Clone(cloneTra).transform);
            }
            return clone;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component comp in components) comp.destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        private GameObject ownGameObject;
        public GameObject gameObject { get { return ownGameObject; } internal set { ownGameObject = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        internal virtual Component CloneFor(GameObject theGameObject)
        {
            // This is a shallow field copy, so references in the copy still point at the
            // original's objects. Unity's Instantiate redirects references inside the copied
            // hierarchy to the new copies.
            Component clone = (Component)MemberwiseClone();
            clone.ownGameObject = theGameObject;
            MonoBehaviour mb = clone as MonoBehaviour;
            if (mb != null) { mb.awoken = false; mb.started = false; }
            return clone;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it calls no OnEnable or OnDisable as Unity's property
        /// does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal void RunAwake()
        {
            awoken = true;
            Call("Awake");
        }

        /// <summary>Finds a life-cycle method by name, private or public, here or in a base class.</summary>
        internal void Call(string theMethodName)
        {
            // A Start or Awake that returns IEnumerator is invoked, but its iterator never runs,
            // unlike Unity, which runs it as a coroutine. Exceptions are logged through Guard.
            for (Type type = GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(theMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    Player.Guard(() => method.Invoke(this, null));
                    return;
                }
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform ownParent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return ownParent; } }
        internal Transform root { get { return ownParent == null ? this : ownParent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>
        /// Only direct children are matched, by exact name, and a path with '/' is not followed as
        /// Unity's Find does.
        /// </summary>
        public Transform FindChild(string theName)
        {
            foreach (Transform child in children)
            {
                if (child.name == theName) return child;
            }
            return null;
        }

        /// <summary>Keeps the world position, as Unity's default does.</summary>
        public void SetParent(Transform theParent)
        {
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            if (ownParent != null) ownParent.children.Remove(this);
            else Player.roots.Remove(gameObject);
            ownParent = theParent;
            if (theParent != null) theParent.children.Add(this);
            else Player.roots.Add(gameObject);
            position = worldPos;
            rotation = worldRot;
            Vector3 parentScale = theParent == null ? Vector3.one : theParent.lossyScale;
            localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
            if (gameObject.activeInHierarchy) gameObject.AwakeAll();
        }

        internal Vector3 TransformPoint(Vector3 thePoint)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, thePoint);
            return ownParent == null ? local : ownParent.TransformPoint(local);
        }
        internal Vector3 InverseTransformPoint(Vector3 thePoint)
        {
            Vector3 local = ownParent == null ? thePoint : ownParent.InverseTransformPoint(thePoint);
            Vector3 unrotated = Quaternion.Inverse(localRotation) * (local - localPosition);
            return new Vector3(unrotated.x / localScale.x, unrotated.y / localScale.y, unrotated.z / localScale.z);
        }

        public Vector3 position
        {
            get { return ownParent == null ? localPosition : ownParent.TransformPoint(localPosition); }
            set { localPosition = ownParent == null ? value : ownParent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return ownParent == null ? localRotation : ownParent.rotation * localRotation; }
            set { localRotation = ownParent == null ? value : Quaternion.Inverse(ownParent.rotation) * value; }
        }
        public Vector3 lossyScale
        {
            get { return ownParent == null ? localScale : Vector3.Scale(ownParent.lossyScale, localScale); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value.x, value.y, value.z); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        internal override Component CloneFor(GameObject theGameObject)
        {
            Transform clone = (Transform)base.CloneFor(theGameObject);
            clone.children = new List<Transform>();
            return clone;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    /// <summary>
    /// The host's side of the player loop: the level list, the steps, pointer input and quitting.
    /// Unity has no such class; a host program drives the stand-in through it.
    /// </summary>
    public static class Player
    {
        public static readonly List<KeyValuePair<string, Type>> levels = new List<KeyValuePair<string, Type>>();
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int levelToLoad = -1;
        internal static bool isQuitAsked;
        public static bool isQuit;
        public static GameObject selectedObject;
        private static GameObject pressedObject;

        /// <summary>Every live object of the scene, in hierarchy order.</summary>
        public static List<GameObject> SceneObjects()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in roots.ToArray()) Collect(go.transform, result);
            return result;
        }
        private static void Collect(Transform theTra, List<GameObject> theList)
        {
            theList.Add(theTra.gameObject);
            foreach (Transform child in theTra.children) Collect(child, theList);
        }

        internal static void Guard(Action theAction)
        {
            try { theAction(); }
            catch (Exception e) { Debug.LogError((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString()); }
        }

        /// <summary>One fixed step: Start where due, FixedUpdate, then what Unity defers to the end of the step.</summary>
        public static void Step()
        {
            // Unlike Unity's loop, there is no Update, LateUpdate or coroutine stepping. A step
            // runs Start for behaviours that are awoken but not started, then FixedUpdate for all
            // started ones, both over the list taken here, so objects made during the step wait
            // for the next one.
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                foreach (Component comp in go.components) if (comp is MonoBehaviour) behaviours.Add((MonoBehaviour)comp);
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.started && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) { mb.started = true; mb.Call("Start"); }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) mb.Call("FixedUpdate");
            }
            EndOfStep();
            Time.fixedTime += Time.fixedDeltaTime;
        }

        internal static void EndOfStep()
        {
            foreach (Object obj in destroyQueue.ToArray()) DestroyNow(obj);
            destroyQueue.Clear();
            if (levelToLoad != -1)
            {
                int index = levelToLoad;
                levelToLoad = -1;
                // Roots marked by DontDestroyOnLoad survive. A level is one new root object
                // carrying the level's component, not a scene file as in Unity.
                foreach (GameObject go in roots.ToArray()) if (!go.keep) DestroyNow(go);
                Application.loadedLevel = index;
                GameObject levelObj = new GameObject(levels[index].Key);
                levelObj.AddComponent(levels[index].Value);
            }
            if (isQuitAsked)
            {
                isQuitAsked = false;
                foreach (GameObject go in SceneObjects())
                {
                    foreach (Component comp in go.components.ToArray()) if (comp is MonoBehaviour) ((MonoBehaviour)comp).Call("OnApplicationQuit");
                }
                isQuit = true;
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component comp = (Component)obj;
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
                return;
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else roots.Remove(go);
            // No OnDestroy or OnDisable is called, unlike Unity. From now on the object and its
            // components only compare equal to null.
            go.MarkDestroyed();
        }

        /// <summary>Pointer down on an object: an enabled Button, Slider or InputField on it becomes the selected object first.</summary>
        public static bool Press(GameObject theObj)
        {
            if (theObj == null || !theObj.activeInHierarchy) return false;
            // The pointer jumps to the object's world position with no hit test, so the object is
            // pressed even if others cover it, unlike Unity's raycast.
            Input.mousePosition = theObj.transform.position;
            Behaviour selectable = (Behaviour)theObj.GetComponent<UI.Button>() ?? (Behaviour)theObj.GetComponent<UI.Slider>() ?? theObj.GetComponent<UI.InputField>();
            selectedObject = selectable != null && selectable.enabled ? theObj : null;
            bool isSent = Send(theObj, EventSystems.EventTriggerType.PointerDown);
            pressedObject = isSent ? theObj : null;
            return isSent;
        }
        public static bool Drag(float theDx, float theDy)
        {
            Input.mousePosition += new Vector3(theDx, theDy, 0);
            return pressedObject != null && Send(pressedObject, EventSystems.EventTriggerType.Drag);
        }
        public static bool Release()
        {
            GameObject tempObj = pressedObject;
            pressedObject = null;
            return tempObj != null && Send(tempObj, EventSystems.EventTriggerType.PointerUp);
        }
        private static bool Send(GameObject theObj, EventSystems.EventTriggerType theType)
        {
            EventSystems.EventTrigger trigger = theObj.GetComponent<EventSystems.EventTrigger>();
            // This returns true whenever a usable trigger exists, even if no entry has this event
            // type.
            if (trigger == null || !trigger.enabled || !theObj.activeInHierarchy || trigger.delegates == null) return false;
            foreach (EventSystems.EventTrigger.Entry entry in trigger.delegates.ToArray())
            {
                if (entry.eventID == theType) Guard(() => entry.callback.Invoke(new EventSystems.BaseEventData(null)));
            }
            return true;
        }
    }
}
