/*
 * Holds the map's top and bottom blur-edge colours and fades a mesh sprite in while GameData
 * reports buying, and out again when buying stops. Update polls that flag every frame, and
 * isMeshShow makes each change start only one fade.
 */
using Gameplay;
using UnityEngine;
using DG.Tweening;

namespace Gameplay
{
    public class MapController : SingletonMonoBehaviour<MapController>
    {
        [SerializeField] private Color bottomBlurEdgeColor;

        public Color BottomBlurEdgeColor
        {
            get { return bottomBlurEdgeColor; }
            private set { bottomBlurEdgeColor = value; }
        }

        [SerializeField] private Color topBlurEdgeColor;

        public Color TopBlurEdgeColor
        {
            get { return topBlurEdgeColor; }
            private set { topBlurEdgeColor = value; }
        }

        public GameObject mesh;
        private SpriteRenderer sprMesh;
        private bool isMeshShow = false;
        private float meshDoFadeTime = 0.3f;

        public void Awake()
        {
            sprMesh = mesh.GetComponent<SpriteRenderer>();
            // The sprite starts fully transparent and is then made active, so it is present but
            // unseen until the first fade-in.
            sprMesh.color = new Color(1f, 1f, 1f, 0f);
            mesh.gameObject.SetActive(true);
        }

        public void Update()
        {
            UpdateMesh();
        }

        void UpdateMesh()
        {
            if (GameData.Instance.IsBuying && !isMeshShow)
            {
               ShowMesh();
                isMeshShow = true;
            }
            else if (!GameData.Instance.IsBuying && isMeshShow)
            {
               HideMesh();
                isMeshShow = false;
            }
        }

        void ShowMesh()
        {
            sprMesh.DOKill();
            // DOKill lets a new fade replace a half-finished one, and unscaled update keeps fades
            // running while time is paused.
            sprMesh.DOFade(1f, meshDoFadeTime).SetEase(Ease.InQuad).SetUpdate(true);
        }

        void HideMesh()
        {
            sprMesh.DOKill();
            sprMesh.DOFade(0f, meshDoFadeTime).SetEase(Ease.OutQuad).SetUpdate(true);
        }
    }
}
