// Stand-in for Unity's components, UI and events, not the engine: only the members that src/ calls.
// Sounds and the camera print or hold values; nothing is rendered and no physics runs.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main => Player.all().Find(g => g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null)?.GetComponent<Camera>();
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Prints the clip's name while an enabled listener is in the scene.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (Player.all().Exists(g => g.activeInHierarchy && Array.Exists(g.GetComponents<AudioListener>(), l => l.enabled)))
            {
                Console.WriteLine("sound: " + clip.name);
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 angularVelocity;
    }

    public class Collider : Component
    {
    }

    [Serializable]
    public class Material
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public object argument;
    }

    /// <summary>
    /// Persistent calls are what a scene's inspector wires: a target and a method by name, with an
    /// optional argument; they are remapped when the object is cloned.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        List<PersistentCall> calls = new List<PersistentCall>();
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void add_persistent(Object target, string method, object argument = null)
        {
            calls.Add(new PersistentCall { target = target, method = method, argument = argument });
        }

        public void Invoke()
        {
            foreach (PersistentCall c in calls.ToArray())
            {
                Player.invoke(c.target, c.method, c.argument);
            }
            foreach (UnityAction a in listeners.ToArray())
            {
                Player.guard(() => a());
            }
        }
    }
}
