/*
 * The object that lives for the whole application and gives every scene its services through
 * Service. The services are made on first use, so any Awake can reach them; the shop, the daily
 * quest service and the message popup are the components of those types under this object. It
 * watches the date each frame, and saves the registered quests when a battle ends and when the
 * application is paused or quits.
 */
using GALDETRO.Core.Architecture;
using GALDETRO.Core.Gameplay;

namespace GALDETRO.Core
{
    public class ApplicationEntry : MonoBehaviourSingleton<ApplicationEntry>
    {
        private ApplicationServices service;

        public ApplicationServices Service
        {
            get
            {
                if (service == null)
                {
                    service = new ApplicationServices(GetComponentInChildren<Shop>(true), GetComponentInChildren<DailyQuestService>(true), GetComponentInChildren<MessagePopup>(true));
                }
                return service;
            }
        }

        public void Awake()
        {
            GameplayEntry.Unloaded += SaveQuests;
        }

        public void OnDestroy()
        {
            GameplayEntry.Unloaded -= SaveQuests;
        }

        public void Update()
        {
            Service.DateChangeDetector.CheckDate();
        }

        public void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                SaveQuests();
            }
        }

        public void OnApplicationQuit()
        {
            SaveQuests();
        }

        private void SaveQuests()
        {
            Service.QuestUpdater.SaveAllRegisteredQuests();
        }
    }
}
