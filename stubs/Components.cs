// Stand-in for the Unity engine's built-in components: Camera (orthographic), Rigidbody2D with a
// plain physics step, colliders and collisions, Physics.Raycast against box colliders, Animator,
// AudioSource (prints what it plays), renderers, Canvas, CanvasGroup and RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.s_Components)
                {
                    if (c is Camera cam && cam.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera")
                        return cam;
                }
                return null;
            }
        }

        float HalfWidth
        {
            get { return orthographicSize * Screen.width / Screen.height; }
        }

        /// <summary>
        /// z of the screen point is the distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // This is always the orthographic mapping; a Unity camera uses a perspective
            // projection unless it is set to orthographic.
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * HalfWidth, c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / HalfWidth + 1f) * 0.5f * Screen.width, ((p.y - c.y) / orthographicSize + 1f) * 0.5f * Screen.height, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            // The ray always points along world +z and ignores the camera's rotation; Unity's ray
            // follows the way the camera faces.
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward);
        }
    }

    /// <summary>
    /// Each physics step moves the body by its velocity, adds gravity and turns it by its angular
    /// velocity (degrees a second). Contacts are not computed.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float angularDrag = 0.05f;
        public float gravityScale = 1f;
        bool m_Moving;
        Vector2 m_MoveTo;

        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { transform.rotation = Quaternion.Euler(0, 0, value); }
        }

        public void MovePosition(Vector2 position)
        {
            m_Moving = true;
            m_MoveTo = position;
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque;
        }

        internal static void Step(float dt)
        {
            foreach (Component c in Engine.s_Components.ToArray())
            {
                Rigidbody2D body = c as Rigidbody2D;
                if (body == null || body.m_Destroyed || !body.gameObject.activeInHierarchy)
                    continue;
                Vector3 pos = body.transform.position;
                if (body.m_Moving)
                {
                    body.m_Moving = false;
                    body.transform.position = new Vector3(body.m_MoveTo.x, body.m_MoveTo.y, pos.z);
                    continue;
                }
                // Gravity is fixed at -9.81, and neither linear drag nor angularDrag is applied,
                // so a spinning body never slows; Unity damps both.
                body.velocity.y += -9.81f * body.gravityScale * dt;
                body.transform.position = pos + (Vector3)(body.velocity * dt);
                if (body.angularVelocity != 0)
                    body.rotation += body.angularVelocity * dt;
            }
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    /// <summary>
    /// What the host reports when something strikes a 2D body.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject { get; private set; }

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest active box collider on the ray, its box taken in world axes.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (Component c in Engine.s_Components)
            {
                // Only BoxCollider components can be hit; Unity's Raycast hits every kind of 3D
                // collider.
                BoxCollider box = c as BoxCollider;
                if (box == null || !box.enabled || !box.gameObject.activeInHierarchy)
                    continue;
                Vector3 s = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
                Vector3 centre = box.transform.position;
                float near = 0f, far = maxDistance;
                if (Slab(ray.origin.x, ray.direction.x, centre.x - s.x, centre.x + s.x, ref near, ref far)
                    && Slab(ray.origin.y, ray.direction.y, centre.y - s.y, centre.y + s.y, ref near, ref far)
                    && Slab(ray.origin.z, ray.direction.z, centre.z - s.z, centre.z + s.z, ref near, ref far)
                    && near < hit.distance)
                {
                    hit = new RaycastHit { distance = near, point = ray.origin + ray.direction * near, collider = box };
                }
            }
            return hit.collider != null;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(dir) < 1e-9f)
                return origin >= min && origin <= max;
            float a = (min - origin) / dir, b = (max - origin) / dir;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public float normalizedTime;
        public float length;

        public bool IsName(string name)
        {
            return m_Name == name;
        }
    }

    /// <summary>
    /// Plays the controller's states; after each Update it advances and takes a transition whose
    /// bool parameter is true.
    /// </summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        AnimationClip m_State;
        float m_Time;

        AnimationClip State
        {
            get
            {
                if (m_State == null && runtimeAnimatorController != null && runtimeAnimatorController.m_States.Count > 0)
                    m_State = runtimeAnimatorController.m_States[0];
                return m_State;
            }
        }

        public void SetBool(string name, bool value)
        {
            m_Bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return m_Bools.TryGetValue(name, out value) && value;
        }

        public void Play(string stateName)
        {
            AnimationClip clip = runtimeAnimatorController == null ? null : runtimeAnimatorController.m_States.Find(s => s.name == stateName);
            if (clip != null)
            {
                m_State = clip;
                m_Time = 0;
            }
        }

        /// <summary>
        /// layerIndex is ignored, since the Animator here has a single layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimationClip clip = State;
            if (clip == null)
                return new AnimatorStateInfo();
            return new AnimatorStateInfo { m_Name = clip.name, length = clip.length, normalizedTime = clip.length > 0 ? m_Time / clip.length : 0 };
        }

        internal void Advance(float dt)
        {
            AnimationClip clip = State;
            if (clip == null)
                return;
            m_Time += dt;
            foreach (string[] t in runtimeAnimatorController.m_Transitions)
            {
                if (t[0] == clip.name && GetBool(t[2]))
                {
                    Play(t[1]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// There are no speakers: Play prints the clip's name.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            if (enabled && gameObject.activeInHierarchy && clip != null)
                Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum RenderMode
    {
        ScreenSpaceCamera
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
    }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
    }

    public class RectTransform : Transform
    {
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// With no camera (an overlay canvas), the point relative to the rectangle's position.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The cam argument is never used, so a camera canvas is treated like an overlay one,
            // and the result is always true. Unity projects the point through the given camera and
            // returns false when it misses the rectangle's plane.
            Vector3 local = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            localPoint = local;
            return true;
        }
    }
}
