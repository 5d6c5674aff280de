/*
 * Plays per-enemy death, boss spawn, boss death voice and skill sounds from arrays indexed by
 * enemy id, and vibrates the handset when a boss dies if vibration is on. Awake publishes the
 * newest instance through Current.
 */
using UnityEngine;
using GALDETRO.Core;
using GALDETRO.Core.HelperComponent;
using Middle;

public class EnemySoundManager : MonoBehaviour {

	public static EnemySoundManager Current { get; set; }

	public RandomAudioSource[] enemyDead;
	public RandomAudioSource[] bossDeathVoice;
	public RandomAudioSource[] bossSpawn;
    public RandomAudioSource[] enemySkill;

    void Awake()
    {
        Current = this;
    }

    public void PlayDeadEfx( bool isBoss, int enemyId)
    {
        EnemyDead(enemyId);
        if (isBoss && MiddleDelivery.Instance.Vibation == true)
        {
            Handheld.Vibrate();
        }
    }
	public void BossDeathVoice (int enemyId) {
        // The call is skipped if the entry tests false, is already playing, or the sound setting
        // is off, so overlapping requests for the same enemy are dropped.
        if (bossDeathVoice[enemyId] && !bossDeathVoice[enemyId].isPlaying && MiddleDelivery.Instance.Sound == true)
            bossDeathVoice[enemyId].Play();
	}

    public void PlaySkillSound(int enemyId)
    {
        if (enemySkill[enemyId] && !enemySkill[enemyId].isPlaying && MiddleDelivery.Instance.Sound == true)
            enemySkill[enemyId].Play();
    }

    public void BossSpawn(bool isBoss , int enemyId) {
		if (!isBoss)
			return;
		
        if (bossSpawn[enemyId] && !bossSpawn[enemyId].isPlaying && MiddleDelivery.Instance.Sound == true)
            bossSpawn[enemyId].Play();
	}

	private void EnemyDead(int enemyId) {
        if (enemyDead[enemyId] && !enemyDead[enemyId].isPlaying && MiddleDelivery.Instance.Sound == true)
            enemyDead[enemyId].Play ();
	}
}
