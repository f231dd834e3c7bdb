// Stand-in for Unity's UnityEngine: objects, components and GameObjects, with the lifecycle run by EngineLoop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // as in Unity, a destroyed object compares equal to null and is false
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object obj) { return !(obj is null) && !obj.destroyed; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Removal happens at once, unlike Unity, which destroys the object at the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) gameObject.destroy();
            else if (obj is Component component && !component.destroyed) component.gameObject.removeComponent(component);
        }

        // copies a GameObject with its hierarchy and components (the only kind of original the project instantiates)
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject original works: a component original fails the cast and throws,
            // unlike Unity, which copies that component's GameObject and returns the copy's
            // matching component.
            return (T)(Object)((GameObject)(Object)original).cloneHierarchy();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time) { EngineLoop.invoke(this, methodName, time); }

        public void CancelInvoke(string methodName) { EngineLoop.cancelInvoke(this, methodName); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

        // a Transform type among the components (RectTransform for UI) replaces the plain Transform
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)attach(Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform));
            EngineLoop.objects.Add(this);
            foreach (Type type in components) if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component component = attach(componentType);
            if (component is MonoBehaviour behaviour && activeInHierarchy) EngineLoop.awake(behaviour);
            return component;
        }

        private Component attach(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) EngineLoop.behaviours.Add(behaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components) if (component is T found) return found;
            return default(T);
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy) EngineLoop.activate(this);
            if (wasActive && !activeInHierarchy) EngineLoop.deactivate(this);
        }

        // the first active object of that name
        public static GameObject Find(string name)
        {
            return EngineLoop.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        internal void removeComponent(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                if (activeInHierarchy) EngineLoop.disable(behaviour);
                EngineLoop.behaviours.Remove(behaviour);
            }
            components.Remove(component);
            component.destroyed = true;
        }

        internal void destroy()
        {
            if (destroyed) return;
            if (activeInHierarchy) EngineLoop.deactivate(this);
            if (!(transform.parent is null)) transform.parent.children.Remove(transform);
            markDestroyed();
        }

        private void markDestroyed()
        {
            destroyed = true;
            EngineLoop.objects.Remove(this);
            foreach (Component component in components)
            {
                component.destroyed = true;
                if (component is MonoBehaviour behaviour) EngineLoop.behaviours.Remove(behaviour);
            }
            foreach (Transform child in transform.children) child.gameObject.markDestroyed();
        }

        // Instantiate: a field by field copy of every component, with references into the copied hierarchy pointed at the copies
        internal GameObject cloneHierarchy()
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject clone = copyObjects(this, copies);
            clone.name = name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component component && !(component is Transform)) copyFields(component, (Component)pair.Value, copies);
            }
            clone.transform.position = transform.position;
            clone.transform.rotation = transform.rotation;
            clone.active = active;
            if (active) EngineLoop.activate(clone);
            return clone;
        }

        private static GameObject copyObjects(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name, original.transform.GetType());
            copy.active = false;
            copy.tag = original.tag;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component component in original.components)
            {
                if (component is Transform) continue;
                copies[component] = copy.attach(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = copyObjects(child.gameObject, copies);
                childCopy.active = child.gameObject.active;
                childCopy.transform.attachTo(copy.transform);
            }
            return copy;
        }

        private static void copyFields(Component original, Component copy, Dictionary<Object, Object> copies)
        {
            for (Type type = original.GetType(); type != typeof(Component); type = type.BaseType)
            {
                if (type == typeof(MonoBehaviour)) continue;
                // Every instance field is copied, private and non-serialized ones included, unlike
                // Unity, which copies only serialized fields and leaves the others at their
                // defaults.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(copy, copyValue(field.GetValue(original), copies));
                }
            }
        }

        private static object copyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj) return copies.TryGetValue(obj, out Object copy) ? copy : obj;
            if (value is Array array)
            {
                Array arrayCopy = (Array)array.Clone();
                if (array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
                {
                    for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(copyValue(array.GetValue(i), copies), i);
                }
                return arrayCopy;
            }
            // Any other reference, such as a List or a plain class instance, is shared with the
            // original, unlike Unity, which gives the copy its own serialized lists and objects.
            return value;
        }
    }
}
