/*
 * Draws a two-point LineRenderer between towers, with an end effect and particles moving along it,
 * and keeps a thin BoxCollider2D along the line in local space. Connect2Point places the line,
 * then rotates this object toward the end point so the collider, which extends along local -Y,
 * covers it. When the collider touches a "road" object, the connection is cut through
 * TowerInteractionsController and targetTower is cleared, after which Update returns early.
 */
namespace Gameplay
{
    using UnityEngine;
    using Parameter;

    public class LineTowerConnectionController : MonoBehaviour
    {
        [HideInInspector]
        public TowerModel targetTower;

        [HideInInspector]
        public TowerInteractionsController towerInteractionsController;

        public GameObject endLineEffect;
        public ParticleSystem nodeParticle;

        LineRenderer line;
        BoxCollider2D boxCollider;
        /// <summary>
        /// Guards Awake's setup; Reset clears it, so a later explicit Awake call repeats the setup.
        /// </summary>
        bool isAwake = false;

        [HideInInspector]
        public float towerScale = 1;

        public void Awake()
        {
            if (!isAwake)
            {
                //	this can avoid null reference error. Because this script and component LinRender always is added and initialized at Start() -> nothing is run in Awake()
                Renderer _renderer = GetComponent<Renderer>();
                _renderer.sortingLayerName = "Tower";
                _renderer.sortingOrder = 6;
                line = GetComponent<LineRenderer>();
                line.useWorldSpace = true;
                boxCollider = GetComponent<BoxCollider2D>();
                Reset();
                isAwake = true;
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (targetTower == null)
            {
                return;
            }
            // The collider only checks for roads while the target tower is inactive.
            if (targetTower.gameObject.activeSelf == true)
            {
                boxCollider.enabled = false;
            }
            else
            {
                boxCollider.enabled = true;
            }
        }

        public void Connect2Point(Vector2 startPoint, Vector2 endPoint)
        {
            line.SetPosition(0, startPoint);
            line.SetPosition(1, endPoint);

            endLineEffect.transform.position = endPoint;
            // Rotation must come before the collider resize and particle angle below: the collider
            // grows along local -Y, and the particle angle is derived from this object's z
            // rotation.
            LookAtPoint(endPoint);

            // Resize Collider
            SetColliderHeight(Vector2.Distance(startPoint, endPoint) / towerScale);

            // Set effect move in line
            float space = Vector2.Distance(startPoint, endPoint);
            // Lifetime is 1.6 times the line length; e.g. a length of 3 units gives 4.8 s.
            nodeParticle.startLifetime = 0.8f * space * 2;

            nodeParticle.transform.eulerAngles = new Vector3(90 - transform.localEulerAngles.z, 90, 0);

            nodeParticle.Play();
        }

        public void Reset()
        {
            boxCollider.enabled = true;
            line.gameObject.SetActive(false);
            endLineEffect.gameObject.SetActive(false);
            isAwake = false;
            nodeParticle.Stop();
            // Collapses the end point onto this object's position.
            line.SetPosition(1, transform.position);
        }

        public void Active()
        {
            line.gameObject.SetActive(true);
            endLineEffect.gameObject.SetActive(true);
        }

        void LookAtPoint(Vector3 posToLook)
        {
            var look = posToLook - transform.position;
            // Adding 90 degrees points local +Y away from the target, so local -Y, along which
            // SetColliderHeight extends the box, points at it.
            float AngleZ = Mathf.Atan2(look.y, look.x) * Mathf.Rad2Deg + 90;
            Quaternion rotation = Quaternion.AngleAxis(AngleZ, Vector3.forward);
            transform.rotation = rotation;
        }

        public void OnTriggerEnter2D(Collider2D collision)
        {
            if(collision.gameObject.tag == "road")
            {
                towerInteractionsController.DisconnectTowerCutRoad(targetTower);
                targetTower = null;
            }
        }

        void SetColliderHeight(float height)
        {
            boxCollider.size = new Vector2(0.2f, height);
            // The box is offset by half its height so it starts at the pivot and ends at the far
            // end of the line, instead of being centred on the pivot.
            boxCollider.offset = new Vector2(0, -height / 2);
        }
    }
}
