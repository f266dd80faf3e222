// Stand-in for the engine's object model (UnityEngine), written from what the game's scripts and
// the host call: objects with parents and an active state, and the components on them.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        public string name;

        /// <summary>
        /// Only a null reference is false here; in Unity an object that has been destroyed also
        /// tests false.
        /// </summary>
        public static implicit operator bool(Object obj) {
            return (object) obj != null;
        }
    }

    public class GameObject : Object {
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }

        public bool activeSelf {
            get { return active; }
        }

        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            active = value;
        }

        public Component AddComponent(Type type) {
            Component component = (Component) Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component {
            return (T) AddComponent(typeof(T));
        }

        public T GetComponent<T>() where T : Component {
            return components.Find(c => c is T) as T;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public void Translate(Vector3 translation) {
            localPosition = new Vector3(localPosition.x + translation.x, localPosition.y + translation.y, localPosition.z + translation.z);
        }
    }

    public class Behaviour : Component {
    }

    public class MonoBehaviour : Behaviour {
    }
}
