/*
 * Keeps the enemies a tower can attack, the first one being its current target.
 */
using System.Collections.Generic;

namespace Gameplay
{
    public class TowerFindEnemyController : TowerController
    {
        public List<EnemyModel> Targets { get; } = new List<EnemyModel>();
    }
}
