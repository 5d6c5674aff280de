/*
 * Places and pools the mines of the land-mine weapon.
 */
namespace Gameplay
{
    public class SpawnMine : SingletonMonoBehaviour<SpawnMine>
    {
        /// <summary>Takes every mine back when the battle restarts.</summary>
        public void Reload()
        {
        }
    }
}
