/*
 * Enemy controller subclass with no members of its own, so it keeps the base class's empty hooks.
 */
using DG.Tweening;
using UnityEngine;

namespace Gameplay {

    public class EnemyDeathController : EnemyController {
    }
}
