// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour and the small components the game's scripts use): only the members they call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a null reference is false here; Unity also treats a destroyed object as false.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public IEnumerable<Component> Components => components;

        /// <summary>
        /// Just sets the flag; no OnEnable or OnDisable runs, as it would in Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Awake is never called here, while Unity calls it when a component is added to an active
        /// object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Any string is accepted here, while Unity throws for a tag that is not defined in its tag
        /// list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // The parents' scale is ignored here, while Unity's world position applies it.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 forward => rotation * Vector3.forward;

        // Setting the parent keeps the world position and rotation.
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

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 point)
        {
            Vector3 d = point - position;
            if (d.magnitude > 0)
                rotation = Quaternion.Euler(-(float)System.Math.Asin(d.y / d.magnitude) / Mathf.Deg2Rad, (float)System.Math.Atan2(d.x, d.z) / Mathf.Deg2Rad, 0);
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopAllCoroutines() => Engine.StopCoroutines(this);
    }

    public class Collider : Component
    {
        // The stand-in's colliders are spheres around their object.
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        // The nearest collider of an active object that the ray meets within maxDistance; a ray that
        // starts inside a collider does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = direction * (1 / direction.magnitude);
            foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
            foreach (Collider c in o.Components.OfType<Collider>())
            {
                Vector3 toCenter = c.transform.position - origin;
                float along = Vector3.Dot(toCenter, dir);
                float offAxis = toCenter.magnitude * toCenter.magnitude - along * along;
                if (toCenter.magnitude < c.radius || along < 0 || offAxis > c.radius * c.radius)
                    continue;
                float distance = along - (float)System.Math.Sqrt(c.radius * c.radius - offAxis);
                if (distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class NavMeshAgent : Component
    {
        public float speed;
    }

    public class Animation : Component
    {
        // No clips are played here: an animation counts as playing for length seconds of game time.
        public float length = 1f;
        double endTime = -1;

        public bool isPlaying => Engine.time < endTime;

        /// <summary>
        /// The clip name is ignored here and nothing is returned, while Unity plays the named clip
        /// and returns whether it could.
        /// </summary>
        public void Play(string animation = null) => endTime = Engine.time + length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip sound) => System.Console.WriteLine($"[sound] {sound?.name} plays once");
        public void Play() => System.Console.WriteLine($"[sound] {clip?.name} plays");
        public void Stop() => System.Console.WriteLine($"[sound] {clip?.name} stops");
    }
}
