/*
 * Endless mode's loop: after the map's normal waves, the waves from waveLoopBegin to waveLoopEnd
 * repeat, and loopAmount counts the rounds, which make the enemies stronger.
 */
namespace Gameplay
{
    public class EndlessModeManager : SingletonMonoBehaviour<EndlessModeManager>
    {
        public int waveLoopBegin;
        public int waveLoopEnd;
        public int loopAmount;

        public EndlessResultCalculator endlessResultCalculator;

        /// <summary>Whether the last enemy of the map's normal waves has been spawned, so looping begins.</summary>
        public bool IsLastEnemyInNormalWave { get; set; }

        public void IncreaseLoopAmount()
        {
            loopAmount++;
        }

        /// <summary>Counts the first round when the loop begins.</summary>
        public void FirstTimeIncreaseLoopAmount()
        {
            if (loopAmount == 0)
            {
                loopAmount = 1;
            }
        }

        /// <summary>A restarted battle starts before the loop again.</summary>
        public void Reload()
        {
            loopAmount = 0;
            IsLastEnemyInNormalWave = false;
        }
    }
}
