// Stand-in for Unity's UnityEngine (components): Component, Behaviour, MonoBehaviour (Invoke
// timers and coroutines, run by Host.Frame), Renderer / Material / textures, colliders and Camera.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;

        /// <summary>The GameObject's name (its own only when it has no object).</summary>
        public override string name
        {
            get => gameObject is null ? base.name : gameObject.name;
            set
            {
                if (gameObject is null)
                    base.name = value;
                else
                    gameObject.name = value;
            }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal override void Kill()
        {
            base.Kill();
            gameObject?.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Awake, Start, Update and OnGUI are found by name (public or private, most derived first)
    /// and called by the engine. One made with new (no GameObject) gets no calls.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void Invoke(string methodName, float time) =>
            Host.timers.Add(new Timer { owner = this, method = methodName, due = Time.now + time });

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.timers.Add(new Timer { owner = this, method = methodName, due = Time.now + time, rate = repeatRate, repeat = true });

        public void CancelInvoke() => CancelInvoke(null);

        /// <summary>Stops this behaviour's timers for that method (all of them for null).</summary>
        public void CancelInvoke(string methodName)
        {
            foreach (Timer t in Host.timers)
                if (ReferenceEquals(t.owner, this) && (methodName == null || t.method == methodName))
                    t.dead = true;
        }

        /// <summary>Its first step runs at once; the rest in later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, startFrame = Host.frame };
            c.stack.Push(routine);
            Host.coroutines.Add(c);
            Host.Step(c);
            return c;
        }

        internal override void Kill()
        {
            base.Kill();
            Host.behaviours.Remove(this);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> wait;
        internal int startFrame;
        internal bool done;
        internal Coroutine() { }
    }

    public class Renderer : Component
    {
        Material _material;
        public bool enabled { get; set; } = true;

        /// <summary>Made on first use.</summary>
        public Material material { get => _material ??= new Material(); set => _material = value; }
    }

    public class Material
    {
        public Texture mainTexture { get; set; }
    }

    public class Texture : Object { }

    /// <summary>Holds no pixels: only its size.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>A box around its transform's position (plus center); see Physics.Raycast.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
    }

    /// <summary>Orthographic, looking along +z; screen coordinates equal world x, y.</summary>
    public class Camera : Behaviour
    {
        /// <summary>A Camera on an object named "Main Camera" that is active in the hierarchy.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.objects)
                    if (go.name == "Main Camera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c)
                        return c;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, pos.y, transform.position.z), new Vector3(0, 0, 1));
    }
}
