/*
 * Drives the drag-to-place step of buying a tower. While the left mouse button is held, Update
 * moves the tower and the shared range indicator under the cursor, and tints the sprite white or
 * red depending on trigger overlaps. On release, the tower is either built in place or returned to
 * the SpawnTower pool. Initialize must run before OnAppear, because it caches the id and sprite
 * that OnAppear and the range setup read. GameData.Instance.IsBuying is raised while dragging and
 * cleared on release, and the sprites stay on the "Loading" sorting layer until placement
 * succeeds.
 */
using System.Collections.Generic;
using UnityEngine;
using Gameplay;
using Parameter;
using DG.Tweening;

namespace Gameplay
{
    [RequireComponent(typeof(TowerSoundController))]
    public class BuyTower : TowerController
    {
        public GameObject hitGroundEffect;
        [SerializeField]
        SpriteRenderer chassisSprite; // for shake
        [SerializeField]
        SpriteRenderer gunSprite; // for shake
        int id;
        float deltaY;
        /// <summary>
        /// Cleared by any overlapping collider whose tag is not in availableTag, and set again on
        /// exit; OnTriggerStay2D keeps re-clearing it for as long as such an overlap lasts.
        /// </summary>
        bool isAvailable = true; // can build?
        /// <summary>
        /// Set on the frame the button is released and acted on by UpdateBuildTower; OnDisable
        /// resets it so a pooled or placed instance does not start with a stale release.
        /// </summary>
        bool isMouseUp;
        private Vector3 deltaPosition;
        private float attackRangeMax = 1f;
        private float attackRangeMin;
        private SpriteRenderer towerSprite;
        /// <summary>
        /// Tags that do not block placement, so enemies and bullets may pass under the dragged
        /// tower.
        /// </summary>
        private List<string> availableTag = new List<string>();

        private void Awake()
        {
            availableTag.Add(GameData.ENEMY_TAG);
            availableTag.Add(GameData.BULLET_TAG);
        }

        public override void OnAppear()
        {
            base.OnAppear();

            SetRangeValue();
            towerSprite.enabled = true;
        }

        public override void Initialize()
        {
            base.Initialize();

            id = TowerModel.Id;
            towerSprite = GetComponent<SpriteRenderer>();

            // Target width is 80% of the level-0 size parameter, read in hundredths of a unit;
            // e.g. size 150 gives 1.2 units, and with a 2-unit-wide sprite the scale is 0.6 on all
            // axes.
            float currentSize = 0.8f * TowerParameter.Instance.GetSize(id, 0) / 100f;
            float prototypeSize = transform.GetComponent<SpriteRenderer>().sprite.bounds.size.x; // assume width = height.
            float rate = currentSize / prototypeSize;
            transform.localScale = new Vector3(rate, rate, rate);

            SetTempSortingLayer();
        }

        void SetTempSortingLayer()
        {
            towerSprite.sortingLayerName = "Loading";
            if (chassisSprite) {
                chassisSprite.sortingLayerName = "Loading";
                gunSprite.sortingLayerName = "Loading";
            }
        }
        private void OnDisable()
        {
            isMouseUp = false;
        }

        // Update is called once per frame

        void Update()
        {
            // Move runs before build so that on the release frame, where GetMouseButton is false
            // and GetMouseButtonUp is true, isMouseUp is set and acted on in the same frame.
            UpdateMoveTower();
            UpdateBuildTower();
        }

        private void FixedUpdate()
        {}

        void OnTriggerStay2D(Collider2D col)
        {
            if (!availableTag.Contains(col.tag))
            {
                isAvailable = false;
            }
        }

        void OnTriggerExit2D(Collider2D col)
        {
            if (!availableTag.Contains(col.tag))
            {
                isAvailable = true;
            }
        }

        void OnTriggerEnter2D(Collider2D col)
        {
            if (!availableTag.Contains(col.tag))
            {
                isAvailable = false;
                // A blocking tower is asked to show its size so the player sees what is in the
                // way.
                if (col.tag == "tower")
                {
                    col.GetComponent<TowerModel>().ShowSize(true);
                }
            }
        }

        void UpdateMoveTower()
        {
            if (Input.GetMouseButton(0))
            {
                GameData.Instance.IsBuying = true;
                Vector3 camPos = Camera.main.transform.position;
                // The z value is the distance from the camera to the z = 0 plane, which holds for
                // a camera at negative z, so the world point lands on the gameplay plane.
                Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -camPos.z);
                Vector3 realPos = Camera.main.ScreenToWorldPoint(mousePos);
                realPos = new Vector3(realPos.x, realPos.y, 0);
                // The offset scales with camera distance: at z = -10 the tower sits 0.8 units
                // above the cursor, and at z = -20 it sits 1.6 units above.
                realPos = realPos + new Vector3(0, 0.8f, 0) * camPos.z / (-10); // always keep cursor bellow tower
                transform.position = realPos;
                GameplayManager.Instance.towerRange.transform.position = realPos;
                if (isAvailable)
                {
                    OnCanBuild();
                }
                else
                {
                    OnCanNotBuild();
                }
            }
            else
            {
                if (Input.GetMouseButtonUp(0))
                {
                    isMouseUp = true;
                }
            }
        }

        void UpdateBuildTower()
        {
            if (isMouseUp)
            {
                GameData.Instance.IsBuying = false;
                if (isAvailable)
                {
                    RunEffectHitGround();
                    TowerModel _towerModel = GetComponent<TowerModel>();
                    // TowerModel is switched on and starts building at level 0; disabling this
                    // component right after stops Update, so the build runs once.
                    _towerModel.enabled = true;
                    _towerModel.StartBuild(id, 0);
                    SetTrueSortingLayer();

                    // sound
                    enabled = false;
                    GetComponent<TowerSoundController>().Place();
                    CameraController.Instance.Shake();
                }
                else
                {
                    GetComponent<TowerSoundController>().Denied();
                    // A denied drop deactivates the tower back into the SpawnTower pool under its
                    // id and level 0.
                    SpawnTower.Current.Push(GetComponent<TowerModel>(), id, 0);
                }

                // Both outcomes hide the range indicator and show the tower selection group again.
                GameplayManager.Instance.towerRange.GetComponent<TowerRangeController>().HideRange(this.gameObject);
                CanvasController.Instance.groupChooseController.Show();
            }
        }

        void SetTrueSortingLayer()
        {
            towerSprite.sortingLayerName = GameData.TOWER_LAYER_NAME;
            if (chassisSprite) {
                chassisSprite.sortingLayerName = GameData.TOWER_LAYER_NAME;
                gunSprite.sortingLayerName = GameData.TOWER_LAYER_NAME;
            }
        }

        void SetRangeValue()
        {
            // Range parameters are in hundredths of a unit, like the size in Initialize; the
            // shared range indicator is bound to this tower and given both radii.
            attackRangeMax = TowerParameter.Instance.GetRangeMax(id, 0) / 100f;
            attackRangeMin = TowerParameter.Instance.GetRangeMin(id, 0) / 100f;
            TowerRangeController towerRange = GameplayManager.Instance.towerRange.GetComponent<TowerRangeController>();
            towerRange.tower = this.gameObject;
            towerRange.SetRangeAttackMax(attackRangeMax);
            towerRange.SetRangeAttackMin(attackRangeMin);
        }

        void OnCanBuild()
        {
            towerSprite.color = Color.white;
        }

        void OnCanNotBuild()
        {
            towerSprite.color = Color.red;
        }

        void RunEffectHitGround()
        {
            if (hitGroundEffect)
            {
                GameObject _effectObj = Object.Instantiate(hitGroundEffect);
                _effectObj.transform.position = transform.position;
            }
        }
    }
}
