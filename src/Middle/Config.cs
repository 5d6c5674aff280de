/*
 * Game-wide settings and counters. The table values (slot, line, map and item counts, pixels per
 * unit, early-call money) are set by ReadDataWorldMapAndConfig at boot. Sound, music, vibration,
 * the purchase and rate flags and the games counters are kept through ReadWriteData, so they last
 * across slots and restarts. The gem count is kept under its own PlayerPrefs key and raises
 * OnDiamondsChanged on every change.
 */
using System;
using Data;
using UnityEngine;

namespace Middle
{
    public class Config
    {
        private const string KEY_DIAMOND = "number_diamond";

        private static Config instance;

        public static Config Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Config();
                }
                return instance;
            }
        }

        public event Action OnDiamondsChanged;

        public int SlotCount { get; set; }
        public int LineCount { get; set; }
        public int MapCount { get; set; }
        public int PixelPerUnit { get; set; }
        public int ItemCount { get; set; }
        public int EarlyCallMoney { get; set; }
        public int NumberTowerCanBuy { get; set; }
        public int currentMapLevelSelected { get; set; }
        public bool IsReadedSlotData { get; set; }

        public bool Music
        {
            get { return ReadWriteData.Instance.ReadMusic(); }
            set { ReadWriteData.Instance.WriteMusic(value); }
        }

        public bool Sound
        {
            get { return ReadWriteData.Instance.ReadSound(); }
            set { ReadWriteData.Instance.WriteSound(value); }
        }

        public bool Vibration
        {
            get { return ReadWriteData.Instance.ReadVibrate(); }
            set { ReadWriteData.Instance.WriteVibration(value); }
        }

        public bool BlockAds
        {
            get { return ReadWriteData.Instance.ReadBlockAd(); }
            set { ReadWriteData.Instance.WriteBlockAds(value); }
        }

        /// <summary>Once set, the rate popup is not offered again.</summary>
        public bool Rate
        {
            get { return ReadWriteData.Instance.ReadRate(); }
            set
            {
                if (value)
                {
                    ReadWriteData.Instance.WriteRate();
                }
            }
        }

        public int GamesCount
        {
            get { return ReadWriteData.Instance.ReadGamesCount(); }
            set { ReadWriteData.Instance.WriteGamesCount(value); }
        }

        public int NextRatePopupGamesCount
        {
            get { return ReadWriteData.Instance.ReadNextRatePopupGamesCount(); }
            set { ReadWriteData.Instance.WriteNextRatePopupGamesCount(value); }
        }

        public int NumberDiamond
        {
            get { return PlayerPrefs.GetInt(KEY_DIAMOND, 0); }
            set
            {
                PlayerPrefs.SetInt(KEY_DIAMOND, value);
                if (OnDiamondsChanged != null)
                {
                    OnDiamondsChanged();
                }
            }
        }

        public int GetSlotCount()
        {
            return SlotCount;
        }

        /// <summary>
        /// The settings above are shared by every slot, so a loaded slot changes none of them; its
        /// progress goes to UserData.
        /// </summary>
        public void SetAllValue(Slot slot)
        {
        }
    }
}
