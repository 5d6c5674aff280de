/*
 * An asset that holds default data and the player's current copy of it. The current data is read
 * from PlayerPrefs (JSON under a key made of the asset's type and name) the first time Data is
 * used, or copied from the defaults when nothing was saved. SaveData writes it back.
 */
using UnityEngine;

namespace GALDETRO.Core.Architecture.WritableData
{
    public abstract class WritableScriptableObject<T> : ScriptableObject, IWritableData<T>, IWritableScriptableObjectHelper where T : class
    {
        [SerializeField]
        private T defaultData;

        private T currentData;

        private string StorageKey
        {
            get { return GetType().Name + "/" + name; }
        }

        public T Data
        {
            get
            {
                if (currentData == null)
                {
                    Editor_LoadCurrentData();
                }
                return currentData;
            }
            set { currentData = value; }
        }

        public void SaveData()
        {
            PlayerPrefs.SetString(StorageKey, JsonUtility.ToJson(Data));
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Reads the saved data, or takes a copy of the defaults when none was saved.
        /// </summary>
        public void Editor_LoadCurrentData()
        {
            if (PlayerPrefs.HasKey(StorageKey))
            {
                currentData = JsonUtility.FromJson<T>(PlayerPrefs.GetString(StorageKey));
            }
            else
            {
                CopyDefaultDataToCurrentData();
            }
        }

        protected void CopyDefaultDataToCurrentData()
        {
            currentData = JsonUtility.FromJson<T>(JsonUtility.ToJson(defaultData));
        }

        public virtual void OnValidate()
        {
        }
    }
}
