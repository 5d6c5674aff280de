/*
 * Ties an attack effect animation to its sound. Run starts the base animation, then plays the
 * attack sound. StopImmediate stops the animation, then the sound. OnStop only defers to the base,
 * so the sound is left playing.
 */
using UnityEngine;

[RequireComponent (typeof(TowerEffectSoundController))]
public class TowerAttackEffectController : AnimationController
{
    private TowerEffectSoundController towerEffectSoundController;

    protected virtual void Awake ()
    {
        // RequireComponent on the class keeps a sound controller on this object, so this lookup
        // finds one.
        towerEffectSoundController = GetComponent<TowerEffectSoundController> ();
    }

    public override void Run ()
    {
        base.Run ();
        towerEffectSoundController.PlayAttackEfx();
    }

    public override void OnStop()
    {
        base.OnStop();
    }

    public override void StopImmediate ()
    {
        base.StopImmediate();
        towerEffectSoundController.StopAttackEfx();
    }
}
