/*
 * Callback signature that carries a quest and an int id in the list view.
 */
namespace GALDETRO.Core.MainMenu
{
    public delegate void PlayerClaimRewardHandler(IQuest quest, int idInListView);
}
