/*
 * The object that lives for the whole application and gives every scene its services through
 * Service. The services are made on first use, so any Awake can reach them; the shop and the daily
 * quest service are the components of those types under this object.
 */
using GALDETRO.Core.Architecture;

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
                    service = new ApplicationServices(GetComponentInChildren<Shop>(true), GetComponentInChildren<DailyQuestService>(true));
                }
                return service;
            }
        }
    }
}
