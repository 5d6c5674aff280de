/*
 * Shows the diamond count in an NGUI label on the world map and redraws it whenever the count
 * changes. In Start, a positive gemNumber from the test config first overwrites the stored diamond
 * count.
 */
using UnityEngine;
using Middle;

namespace WorldMap
{
    public class GemNumberController : MyCustom.CustomMonoBehaviour
    {
        [SerializeField]
        UILabel gemText;
        int gemValue;

        void Start()
        {
            if (Singleton<TestConfig>.Instance.gemNumber > 0)
            {
                Config.Instance.NumberDiamond = Singleton<TestConfig>.Instance.gemNumber;
            }
            SetValue();
            // Subscribed after the first draw and removed in OnDestroy so the config event does
            // not call a destroyed component.
            Config.Instance.OnDiamondsChanged += Instance_OnDiamondsChanged;
        }

        public void OnDestroy()
        {
            Config.Instance.OnDiamondsChanged -= Instance_OnDiamondsChanged;
        }

        private void Instance_OnDiamondsChanged()
        {
            SetValue();
        }

        void SetValue()
        {
            gemValue = Config.Instance.NumberDiamond;
            gemText.text = gemValue.ToString();
        }

        public void Reload()
        {
            SetValue();
        }

    }
}
