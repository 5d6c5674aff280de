/*
 * Resizes a bullet uniformly to the attack range of the tower that fired it. It waits for the
 * bullet model's initialization event, because the firing tower is read only once the bullet has
 * been initialized.
 */
using UnityEngine;

namespace Gameplay
{
    [RequireComponent(typeof(BulletModel))]
    public class BulletScaleToTowerAttackRange : MonoBehaviour
    {
        [SerializeField, HideInInspector]
        private BulletModel bulletModel;  // bullet logic

        [SerializeField]
        private float originalSizeInPixel = 100;    // size of the original image in unity editor

        public void Awake()
        {
            // forced object to be initialized before assign size
            bulletModel.OnInitialized += bulletModelOnInitialized;
        }

        private void bulletModelOnInitialized()
        {
            var tower = bulletModel.Firerer as TowerModel;
            // calculate scale size
            float scaleRate = tower.OriginalParameter.attackRangeMax / originalSizeInPixel;
            transform.localScale = new Vector3(scaleRate, scaleRate, scaleRate);
        }

        public void Reset()
        {
            bulletModel = GetComponent<BulletModel>();
        }
    }
}
