/*
 * Owns child copies of the explosion sound prefabs and plays one at random on request. Every frame
 * it sets all their volumes to 1 or 0 from the global sound setting.
 */
using UnityEngine;

public class BulletSoundController : UnitSoundController
{
    public AudioSource[] sfxExplosionPrefab;
	[SerializeField] AudioSource[] sfxExplosion;

	protected override void Awake ()
    {
		base.Awake();
		
		// Copies are made only when none are serialized or their count no longer matches the
		// prefab list, so an existing matching set is reused.
		if(sfxExplosion == null || sfxExplosion.Length != sfxExplosionPrefab.Length)
	    {
			sfxExplosion = new AudioSource[sfxExplosionPrefab.Length];
		    for (int i = 0; i < sfxExplosionPrefab.Length; i++)
		    {
		    	sfxExplosion[i] = Instantiate(sfxExplosionPrefab[i]);
				sfxExplosion[i].transform.parent = transform;
		    }
	    }
    }

    public void ExplosionEfx()
    {
        if(sfxExplosion.Length == 0)
            return;

		// Random.Range with int arguments excludes the maximum, so the index stays within 0 to
		// Length - 1.
		int index = Random.Range(0, sfxExplosion.Length);
        if (sfxExplosion[index] && Middle.MiddleDelivery.Instance.Sound)
            sfxExplosion[index].Play();
    }

	protected override void Update()
	{
		base.Update();
		UpdateVolume();
	}

	private void UpdateVolume()
	{
		var sfxVolume = (Middle.MiddleDelivery.Instance.Sound ? 1 : 0);
		for (int i = 0; i < sfxExplosion.Length; ++i)
		{
			sfxExplosion[i].volume = sfxVolume;
		}
	}
}
