// Stand-in for UnityEngine's GameObject: components, activation, tags, layers, Find and messages by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool assetFlag;   // set on prefab assets (and on a clone while it is being built)
        Transform m_transform;
        internal bool m_activeSelf = true;

        /// <summary>
        /// Any integer is accepted here, unlike Unity, which reports an error for a layer outside 0
        /// to 31.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string can be set here, unlike Unity, which rejects a tag that is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool withTransform)
        {
            m_name = name;
            Scene.objects.Add(this);
            if (withTransform) Attach(new Transform());
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            components.Add(c);
            if (c is Transform t) m_transform = t;
            Scene.Register(c);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        internal bool IsAsset
        {
            get
            {
                for (var t = m_transform; t != null; t = t.parentTransform)
                    if (t.gameObject.assetFlag) return true;
                return false;
            }
        }
        internal bool ActiveChain
        {
            get
            {
                for (var t = m_transform; t != null; t = t.parentTransform)
                    if (!t.gameObject.m_activeSelf) return false;
                return true;
            }
        }
        // A prefab asset (and everything under it) is never active in the hierarchy, as in Unity.
        public bool activeInHierarchy { get { return !destroyed && ActiveChain && !IsAsset; } }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            Scene.RefreshTree(this);
        }

        /// <summary>
        /// A plain string comparison that never checks whether the tag is defined, unlike Unity,
        /// which reports an error for an undefined tag.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            if (type == typeof(Transform)) return transform;
            // No check for DisallowMultipleComponent, so a second component of such a type is
            // added, unlike Unity, which refuses it.
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Scene.Refresh(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in components) if ((c.GetType().Name == type || c.GetType().FullName == type) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }
        public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren(typeof(T), includeInactive);
            return all.Length > 0 ? (T)(object)all[0] : default(T);
        }
        public Component GetComponentInChildren(Type type)
        {
            var all = GetComponentsInChildren(type, false);
            return all.Length > 0 ? all[0] : null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            Collect(this, type, includeInactive, found);
            return found.ToArray();
        }
        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.ActiveChain) return;
            foreach (var c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, type, includeInactive, found);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parentTransform)
            {
                var c = t.gameObject.GetComponent(typeof(T));
                if (c != null && t.gameObject.ActiveChain) return (T)(object)c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver, false); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver, true); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options, false); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, options, true); }
        void SendMessage(string methodName, object value, SendMessageOptions options, bool hasArg)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var c in components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed) received |= Scene.Send(c, methodName, value, hasArg);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            // The options argument is ignored, so no error is logged when nothing receives the
            // message, unlike Unity with RequireReceiver.
            foreach (var mb in GetComponentsInChildren<MonoBehaviour>()) Scene.Send(mb, methodName, parameter, parameter != null);
        }

        // Finds an active scene object by name; a name with '/' is a path from a root object.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var go in Scene.objects.ToArray())
                {
                    if (go.transform.parentTransform != null || go.name != parts[0] || !go.activeInHierarchy) continue;
                    if (parts.Length == 1) return go;
                    var t = go.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (var go in Scene.objects.ToArray())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            var all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, unlike Unity, which throws a
            // UnityException.
            return Scene.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    }
}
