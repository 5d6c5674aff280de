using Data;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Empty singleton component with no members beyond its base.
    /// </summary>
    public class SpawnExtendBullet : SingletonMonoBehaviour<SpawnExtendBullet>
    {
    }
}
