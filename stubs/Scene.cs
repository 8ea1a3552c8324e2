// A plain stand-in of the engine's scene objects and components (only the members the scripts,
// the start and the tests call), not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        // Copies a GameObject and its components, field values included, into the scene.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, this stub gives the copy the source's name without "(Clone)" and none
            // of the source's children. Its components are shallow copies whose fields still point
            // wherever the source's fields pointed, even at parts of the source itself.
            var source = (GameObject)original;
            var copy = new GameObject(source.name) { tag = source.tag };
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var clone = (Component)c.MemberwiseClone();
                if (clone is MonoBehaviour b) b.started = false;
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Removes the object at the end of the frame, or once t seconds of game time have passed.
        public static void Destroy(Object obj, float t = 0)
        {
            Engine.destroys.Add((obj, Engine.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object") : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene) Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => Get<Transform>();
        public Collider collider => Get<Collider>();
        public Rigidbody rigidbody => Get<Rigidbody>();
        public Renderer renderer => Get<Renderer>();
        public Camera camera => Get<Camera>();
        public GUIText guiText => Get<GUIText>();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        internal T Get<T>() where T : Component => (T)GetComponent(typeof(T));

        public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public Transform transform => gameObject.transform;
        public Collider collider => gameObject.collider;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Camera camera => gameObject.camera;
        public GUIText guiText => gameObject.guiText;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public enum Space
    {
        World,
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        // Setting it makes this a child and keeps its place in the world.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.inverse * value;
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Transform Find(string name) => children.Find(c => c.name == name);

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            rotation = Quaternion.Euler(eulers) * rotation;
        }
    }

    // A box around its object's position; the host sets its size.
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = new Vector3(1, 1, 1);
        public Bounds bounds => new Bounds { center = transform.position, size = size };
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        // The engine's default force mode: the force acts for one fixed step of 0.02 s.
        public void AddForce(Vector3 force)
        {
            velocity += force * (0.02f / mass);
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    // The renderer's stand-in draws nothing; the start prints its object's name and position.
    public class Renderer : Component
    {
        public Material material;
    }

    public struct Material
    {
        public Color color;
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class AudioClip : Object
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800, pixelHeight = 600;
        public Matrix4x4 projectionMatrix = Matrix4x4.identity, worldToCameraMatrix = Matrix4x4.identity;

        // Orthographic: starts on the camera's plane under the screen point and runs along forward.
        public Ray ScreenPointToRay(Vector3 screen)
        {
            // This stub always builds a parallel ray from a fixed 800 by 600 screen. Unity uses
            // the real screen size and, for a perspective camera, casts rays out from the eye.
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Quaternion r = transform.rotation;
            Vector3 origin = transform.position
                + r * new Vector3(1, 0, 0) * ((screen.x - pixelWidth / 2f) * unitsPerPixel)
                + r * Vector3.up * ((screen.y - pixelHeight / 2f) * unitsPerPixel);
            return new Ray { origin = origin, direction = transform.forward };
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The argument is ignored here, so AddComponent adds no required component; Unity adds any
        /// that are missing.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
