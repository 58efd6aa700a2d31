// Stand-in for Unity's built-in components and assets: the camera's straight-down view, box raycasts, rigidbodies, and parts that only keep state (no rendering, no sound).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public BoxCollider collider;
        public Transform transform => collider.transform;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first enabled camera on an active object, tagged or not. Unity returns the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // The view looks straight down: screen x, y are world x, z.
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = new Vector3(position.x, 1000, position.y), direction = new Vector3(0, -1, 0) };
    }

    public class BoxCollider : Behaviour
    {
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        // The nearest enabled box, of size around its object's position, that the ray goes through.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (BoxCollider box in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(b => b.enabled))
            {
                // The box ignores the object's rotation and scale, and a ray that starts inside it
                // hits at distance 0. Unity's BoxCollider follows rotation and scale, and its
                // raycasts miss colliders that contain the origin.
                Vector3 low = box.transform.position - box.size / 2, high = box.transform.position + box.size / 2;
                float enter = 0, exit = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    float origin = Axis(ray.origin, axis), direction = Axis(ray.direction, axis);
                    if (direction == 0)
                    {
                        if (origin < Axis(low, axis) || origin > Axis(high, axis))
                        {
                            exit = -1;
                        }
                        continue;
                    }
                    float a = (Axis(low, axis) - origin) / direction, b = (Axis(high, axis) - origin) / direction;
                    enter = System.Math.Max(enter, System.Math.Min(a, b));
                    exit = System.Math.Min(exit, System.Math.Max(a, b));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = box;
                }
            }
            return hit.collider != null;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }

    public enum ForceMode
    {
        VelocityChange
    }

    // Moved by its velocity every frame.
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // The only mode the scripts use: a change of velocity at once.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public float volume = 1;
        double playedAt = double.NegativeInfinity;

        // Playing from Play until Stop or until its clip has run its length.
        public bool isPlaying => clip != null && Engine.time < playedAt + clip.length;

        public void Play()
        {
            playedAt = Engine.time;
        }

        public void Stop()
        {
            playedAt = double.NegativeInfinity;
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class TrailRenderer : Component
    {
        public bool emitting = true;
    }

    public class Animator : Behaviour
    {
        public readonly List<string> Triggers = new List<string>();
        public readonly Dictionary<string, float> Floats = new Dictionary<string, float>();

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
        }

        public void SetFloat(string name, float value)
        {
            Floats[name] = value;
        }
    }

    public class AnimationClip : Object
    {
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public string Playing;

        public void Play(string animation)
        {
            Playing = animation;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Color
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
    }
}
