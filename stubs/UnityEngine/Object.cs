// Stands in for Unity's engine: objects, components and the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// A destroyed object still counts as true here, unlike Unity, where a destroyed object
        /// compares equal to null.
        /// </summary>
        public static implicit operator bool(Object exists) => exists != null;

        // Only GameObjects are copied here: the copy is switched on, at that place.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Child objects are not copied, and references inside the copied scripts still point
            // at the original's objects; Unity copies the whole hierarchy, remaps those references
            // and keeps the original's active state.
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                    behaviour.routines = new List<(IEnumerator, float)>();
                }
                copy.components.Add(clone);
            }
            copy.transform.localScale = source.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        // The object goes at the end of the frame.
        public static void Destroy(Object obj)
        {
            // A component passed here adds null and removes nothing, unlike Unity, which removes
            // just that component.
            Engine.destroyed.Add(obj as GameObject);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<(IEnumerator routine, float wakeTime)> routines = new List<(IEnumerator, float)>();

        // The part before the first yield runs now; the rest resumes after Update.
        public void StartCoroutine(string methodName)
        {
            Resume((IEnumerator)Engine.Send(this, methodName));
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        internal void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                var wait = routine.Current as WaitForSeconds;
                routines.Add((routine, Engine.time + (wait == null ? 0f : wait.seconds)));
            }
        }

        internal void ResumeDue()
        {
            foreach (var entry in routines.ToList())
            {
                if (entry.wakeTime <= Engine.time + 0.001f)
                {
                    routines.Remove(entry);
                    Resume(entry.routine);
                }
            }
        }
    }

    // A child keeps its place beside its parent and moves with it.
    public class Transform : Component
    {
        private Vector3 localPosition;
        private Transform parentTransform;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var place = position;
                parentTransform = value;
                position = place;
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored, unlike Unity, where a child's world position
            // follows them.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
    }
}
