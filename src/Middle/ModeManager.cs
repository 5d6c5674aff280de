/*
 * Lazily created singleton that holds the current GameMode. The mode is changed only through
 * Mode_Campaign and Mode_Endless.
 */
using UnityEngine;

namespace Middle
{
    public class ModeManager
    {
        static ModeManager instance;
        public GameMode gameMode;

        public static ModeManager Instance
        {
            get
            {
                // The first access creates the instance. Later accesses return the same object.
                if(instance == null)
                {
                    instance = new ModeManager();
                }
                return instance;
            }
        }

        public void Mode_Campaign()
        {
            gameMode = GameMode.CampaignMode;
        }

        public void Mode_Endless()
        {
            gameMode = GameMode.EndlessMode;
        }
    }
}
