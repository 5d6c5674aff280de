/*
 * Pool of the floating damage numbers.
 */
namespace Gameplay
{
    public class PoolBloodMsgController : SingletonMonoBehaviour<PoolBloodMsgController>
    {
        public BloodMsgController Get()
        {
            return null;
        }

        /// <summary>Takes every number back when the battle restarts.</summary>
        public void Reload()
        {
        }
    }
}
