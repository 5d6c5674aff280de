/*
 * The services ApplicationEntry offers: quest progress, daily quests, the shop, the day change
 * signal, message popups and the player's payments.
 */
namespace GALDETRO.Core
{
    public class ApplicationServices
    {
        public ApplicationServices(IShop shop, IDailyQuestService dailyQuest, MessagePopup messagePopup)
        {
            Shop = shop;
            DailyQuest = dailyQuest;
            QuestUpdater = new QuestUpdater();
            DateChangeDetector = new DateChangeDetector();
            MessagePopup = messagePopup;
            PlayerFinance = new PlayerFinance(shop, messagePopup);
        }

        public IQuestUpdater QuestUpdater { get; private set; }

        public IDailyQuestService DailyQuest { get; private set; }

        public IShop Shop { get; private set; }

        public DateChangeDetector DateChangeDetector { get; private set; }

        public MessagePopup MessagePopup { get; private set; }

        public PlayerFinance PlayerFinance { get; private set; }
    }
}
