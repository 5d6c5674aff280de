/*
 * Declares an empty singleton type that adds no behaviour.
 */
using Gameplay;
using Middle;
using UnityEngine;

    namespace Gameplay
{
    public class SpawnEndlessEnemy : Singleton<SpawnEndlessEnemy> {
        
    }
}
