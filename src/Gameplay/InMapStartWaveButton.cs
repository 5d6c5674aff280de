/*
 * An in-map start-wave marker that forwards clicks to the InMapStartWaveButtonsManager given to
 * Initialize, along with the world position where the bonus money text should appear. The manager
 * drives it by setting its icon and countdown text and calling Show or Hide. Show and Hide toggle
 * the GameObject and raise OnShow or OnHide, and OnShow carries whether the renderer is visible at
 * that moment. Camera visibility changes are passed on through OnVisible and OnInvisible.
 */
using UnityEngine;

namespace Gameplay
{
    public class InMapStartWaveButton : MonoBehaviour
    {
        public event System.Action OnHide;
        public event System.Action<bool> OnShow;

        public event System.Action OnVisible;
        public event System.Action OnInvisible;

        [SerializeField]
        private SpriteRenderer icon;

        [SerializeField]
        private TextMesh textCountDownTime;

        [SerializeField]
        private Transform bonusMoneyStartPosition;

        [SerializeField]
        private new Renderer renderer;

        [SerializeField]
        private GateIndicator.PositionLine positionLine;
        public GateIndicator.PositionLine PositionLine { get 
            { 
                return positionLine;
            } 
        }

        private InMapStartWaveButtonsManager inMapStartWaveButtonsManager;

        public void Initialize(InMapStartWaveButtonsManager inMapStartWaveButtonsManager)
        {
            this.inMapStartWaveButtonsManager = inMapStartWaveButtonsManager;
        }

        public void Show()
        {
            gameObject.SetActive(true);
            if (OnShow != null)
            {
                // Passes visibility as it stands when shown, so listeners can tell whether the
                // button appeared on screen or off it.
                OnShow(renderer.isVisible);
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            if (OnHide != null)
            {
                OnHide();
            }
        }

        public void UpdateCountDownTime(string timeString)
        {
            textCountDownTime.text = timeString;
        }

        public void StartWave()
        {
            // Clicks during pause are ignored. Initialize must have run first, because the manager
            // reference is only set there.
            if (!GameData.Instance.IsPause)
            {
                inMapStartWaveButtonsManager.OnClickStartWave(bonusMoneyStartPosition.position);
            }
        }

        public void SetIcon(Sprite iconSprite)
        {
            icon.sprite = iconSprite;
        }

        /// <summary>
        /// Unity sends this message when the renderer on this GameObject is no longer seen by any
        /// camera; it is only passed on to subscribers.
        /// </summary>
        public void OnBecameInvisible()
        {
            if (OnInvisible != null)
            {
                OnInvisible();
            }
        }

        public void OnBecameVisible()
        {
            if (OnVisible != null)
            {
                OnVisible();
            }
        }
    }
}
