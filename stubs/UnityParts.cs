// Stand-in for Unity's 2D physics, renderer, particle, audio, UI text and scene parts that the game's scripts use; contacts are the host's part.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f, mass = 1f;
        Vector2 force;
        float atRest;

        public void AddForce(Vector2 force) => this.force += force;

        public bool IsSleeping() => atRest >= 0.5f;

        // the physics step, after FixedUpdate
        internal void Step(float dt)
        {
            // Only gravity and added forces move the body; unlike in Unity's physics, it never
            // collides with anything.
            velocity += new Vector2(0f, -9.81f) * (gravityScale * dt) + force * (dt / mass);
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
            atRest = velocity.x * velocity.x + velocity.y * velocity.y < 1e-4f ? atRest + dt : 0f;
        }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D { }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only circle colliders are tested here, while Unity's OverlapCircle finds colliders of
        /// any shape.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (GameObject g in Engine.live)
            {
                CircleCollider2D c = g.GetComponent<CircleCollider2D>();
                if (c == null || !c.enabled || (layerMask & 1 << g.layer) == 0) continue;
                Vector2 d = (Vector2)g.transform.position - point;
                float reach = radius + c.radius * g.transform.localScale.x;
                if (d.x * d.x + d.y * d.y <= reach * reach) return c;
            }
            return null;
        }
    }

    public class Renderer : Component
    {
        public Bounds bounds;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class ParticleSystem : Component
    {
        public float rateOverTime = 10f, simulationSpeed = 1f;

        public EmissionModule emission => new EmissionModule { system = this };
        public MainModule main => new MainModule { system = this };

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rateOverTime { set => system.rateOverTime = value.constant; }
        }

        public struct MainModule
        {
            internal ParticleSystem system;
            public float simulationSpeed { set => system.simulationSpeed = value; }
        }

        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant) { this.constant = constant; }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("sound " + clip.name + " at " + position);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action<string> build;   // the host builds the named scene

        /// <summary>
        /// Replaces the scene at once, whereas Unity's LoadScene finishes loading only in the next
        /// frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject g in Engine.live.ToArray())
                if (!g.kept && g.transform.parent == null) Engine.DestroyNow(g);
            build(sceneName);
        }
    }
}
