// Stand-in for Unity's assets and plain components: TextAsset, Sprite, Camera, Canvas, ParticleSystem,
// SpriteRenderer, Animation and Animator (nothing is drawn; Animation and Animator record what they are told, and
// Animator sends prefab-described animation events).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5;

        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
        /// <summary>
        /// Any enabled camera qualifies here, and the first one found is taken; Unity's Camera.main
        /// takes the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
    }

    public class Canvas : Behaviour
    {
        [SerializeField] bool m_OverrideSorting;
        [SerializeField] int m_SortingOrder;

        public bool overrideSorting { get => m_OverrideSorting; set => m_OverrideSorting = value; }
        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        [SerializeField] float duration = 5;

        public struct MainModule
        {
            readonly ParticleSystem owner;
            internal MainModule(ParticleSystem owner) { this.owner = owner; }
            public float duration => owner.duration;
        }

        public MainModule main => new MainModule(this);
        public void Play() { }
        public void Play(bool withChildren) { }
    }

    public class Animation : Behaviour
    {
        [NonSerialized] string m_Playing;

        public bool Play() => Play("default");
        public bool Play(string animation)
        {
            m_Playing = animation;
            return true;
        }
        public void Stop() => m_Playing = null;
    }

    /// <summary>An animation event of a prefab description: when trigger is set, method is sent after delay seconds.</summary>
    [Serializable]
    public class AnimatorEvent
    {
        public string trigger, method;
        public float delay;
    }

    public class Animator : Behaviour
    {
        [SerializeField] internal List<AnimatorEvent> events = new List<AnimatorEvent>();
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        static readonly List<(Animator animator, double at, string method)> pending = new List<(Animator, double, string)>();

        static Animator() => PlayerLoop.LateUpdate += Tick;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        /// <summary>
        /// The parameter stays true because no state machine consumes it; in Unity, a transition
        /// that uses a trigger resets it.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
            foreach (var e in events.Where(e => e.trigger == name))
                pending.Add((this, Time.time + e.delay, e.method));
        }

        static void Tick()
        {
            foreach (var p in pending.ToArray())
            {
                if (p.animator && Time.time < p.at - 1e-6) continue;
                pending.Remove(p);
                if (p.animator && p.animator.isActiveAndEnabled) p.animator.gameObject.SendMessage(p.method);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.Animations
{
    public enum AxisMask { None = 0, X = 1, Y = 2, Z = 4 }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}

namespace UnityEngine.U2D
{
    /// <summary>A blank atlas: GetSprite gives a blank sprite named as asked (the same one each time).</summary>
    public class SpriteAtlas : Object
    {
        [NonSerialized] readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        /// <summary>
        /// An unknown name still yields a sprite, and the same instance each time; Unity's
        /// SpriteAtlas.GetSprite returns null for a missing name and a new clone on every call.
        /// </summary>
        public Sprite GetSprite(string name)
        {
            if (!sprites.TryGetValue(name, out var s)) sprites[name] = s = new Sprite { name = name };
            return s;
        }
    }
}
