/*
 * Two-page endless leaderboard selector. Every frame it reads the scroll view's world x, clamped
 * to scrollviewMinX..scrollviewMaxX. From that it picks page 0 or 1, sets the matching background
 * sprite and mission title, and fades the background by the distance of |x| from 5. OnEnable
 * resets the view to page 0. Close hides the popup and reopens the endless menu.
 */
namespace WorldMap
{
    using Data;
    using MyCustom;
    using UnityEngine;

    public class LeaderboardSelectPopupController : NGUIPopupController
    {
        [SerializeField]
        private UIScrollView scrollView;
        [SerializeField]
        private UISprite background;
        [SerializeField]
        private string endlessBG1;
        [SerializeField]
        private string endlessBG2;
        [SerializeField]
        private UILabel missionName;

        [SerializeField]
        private float scrollviewMinX;
        [SerializeField]
        private float scrollviewMaxX;

        private bool isSwitchingBackground;
        private bool isSwitchingDone;

        private void OnEnable()
        {
            Debug.Log("Leaderboard select popup enable! ");
            setDefault();
        }

        void Update()
        {
            ChangeBackgroundAlpha();
            // Alpha is set before the sprite swap in the same frame, and both read the same
            // clamped position.
            UpdateBackgroundAndMissionName();
        }

        void UpdateBackgroundAndMissionName()
        {
            changeBackground(GetBackgroundIndex());
            changeMissionName(GetBackgroundIndex());
        }

        int GetBackgroundIndex()
        {
            int index = -1;
            // The threshold is -6 in world units. For example, x = -8 selects page 1 and x = -3
            // selects page 0.
            if (GetScrollviewPositionX() < -6)
            {
                index = 1;
            }
            else
            {
                index = 0;
            }
            return index;
        }

        void setDefault()
        {
            changeBackground(0);
            changeMissionName(0);
        }

        void changeBackground(int index)
        {
            // Indices other than 0 and 1 leave the current sprite unchanged. changeMissionName
            // does the same for the title.
            switch (index)
            {
                case 0:
                    background.spriteName = endlessBG1;
                    break;
                case 1:
                    background.spriteName = endlessBG2;
                    break;
            }
        }

        void changeMissionName(int index)
        {
            switch (index)
            {
                case 0:
                    missionName.text = "ENDLESS MISSION 1";
                    break;
                case 1:
                    missionName.text = "ENDLESS MISSION 2";
                    break;
            }
        }

        void ChangeBackgroundAlpha()
        {
            // Alpha is 0 when |x| is 5 and rises by 0.2 per unit away from it. For example, x =
            // -7.5 gives 0.5 and x = 0 gives 1. The clamp range sets the extremes.
            float alpha = 0.2f * Mathf.Abs(Mathf.Abs(GetScrollviewPositionX()) - 5f);
            background.alpha = alpha;
        }

        float GetScrollviewPositionX()
        {
            float x = scrollView.transform.position.x;
            x = Mathf.Clamp(x, scrollviewMinX, scrollviewMaxX);
            return x;
        }

        public override void Close()
        {
            base.Close();
            gameObject.SetActive(false);
            // Closing this popup always brings the endless menu back.
            SingletonMonoBehaviour<UIRootController>.Instance.endlessMenu_TurnOn();
        }

        public override void Open()
        {
            base.Open();
            gameObject.SetActive(true);
        }

        public bool IsOn()
        {
            return gameObject.activeSelf;
        }
    }
}
