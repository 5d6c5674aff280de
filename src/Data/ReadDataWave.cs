/*
 * Reads the selected map's wave table into GameData (the enemies of each wave, the start health and
 * money, the time between waves).
 */
namespace Data
{
    public class ReadDataWave : SingletonMonoBehaviour<ReadDataWave>
    {
        /// <summary>Reads the table again when the battle restarts.</summary>
        public void Reload()
        {
        }
    }
}
