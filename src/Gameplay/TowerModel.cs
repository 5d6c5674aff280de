/*
 * A built tower: its id and level, and what it has unlocked.
 */
using Data;
using MyCustom;

namespace Gameplay
{
    public class TowerModel : CustomMonoBehaviour
    {
        public int Id { get; set; }

        /// <summary>Whether the second ultimate branch of this tower has been unlocked (shop or bundle).</summary>
        public bool UnlockUlti2
        {
            get { return ReadWriteData.Instance.ReadDataUnlockUlti2(Id); }
        }
    }
}
