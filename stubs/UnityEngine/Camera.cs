// Stand-in for UnityEngine.Camera: Camera.main and real screen/world conversions on the Screen size.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] bool m_Orthographic;
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] int m_CullingMask = -1;

        /// <summary>The first enabled camera tagged MainCamera, else the first enabled one; null when none.</summary>
        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                return cameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
            }
        }

        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        /// <summary>The vertical field of view in degrees (perspective).</summary>
        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Half the view's height in world units at the given distance in front of the camera.</summary>
        float HalfHeight(float distance)
        {
            return m_Orthographic ? m_OrthographicSize : distance * Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        /// <summary>Screen pixels (z = distance in front of the camera) to a world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = HalfHeight(position.z), unit = Screen.height / 2f;
            Vector3 local = new Vector3((position.x - Screen.width / 2f) / unit * half, (position.y - unit) / unit * half, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>A world point to screen pixels; z is its distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half = HalfHeight(local.z), unit = Screen.height / 2f;
            return new Vector3(local.x / half * unit + Screen.width / 2f, local.y / half * unit + unit, local.z);
        }
    }
}
