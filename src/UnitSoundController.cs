/*
 * Gives a unit attack sound sources cloned from prefabs and plays a random one per attack. The
 * sound setting is cached in Awake, and Update changes volumes only when that setting flips.
 */
using UnityEngine;

public class UnitSoundController : MonoBehaviour {

	public AudioSource[] attackEfxPrefab;
	[SerializeField]
	[HideInInspector]
	protected AudioSource[] attackEfx;

	private bool lastSoundValue;
	private bool currentSoundValue;

	protected virtual void Awake() {
		// A serialized array whose length matches the prefabs is reused as is, so copies of a
		// set-up object do not create a second set of sources.
		if(this.attackEfx == null || this.attackEfx.Length != this.attackEfxPrefab.Length) {
			this.attackEfx = new AudioSource[this.attackEfxPrefab.Length];

			for (int i = 0; i < this.attackEfxPrefab.Length; i++) { 
				this.attackEfx[i] = Instantiate (this.attackEfxPrefab [i]);
				this.attackEfx [i].transform.parent = this.transform;
			}
		}

	    this.currentSoundValue = Middle.Config.Instance.Sound;
	    this.lastSoundValue = this.currentSoundValue;
	  }

	public void PlayAttackEfx(){
		if (this.attackEfx.Length == 0) {
			return;
		}

		// Integer Range excludes the maximum, so with three sources the index is 0, 1 or 2.
		var index = UnityEngine.Random.Range (0, attackEfx.Length);
		if (this.attackEfx [index]) {
			this.attackEfx [index].Play ();
			this.attackEfx [index].volume = this.currentSoundValue ? 1 : 0;
		}
	}

	public void StopAttackEfx(){
		foreach(var efx in this.attackEfx) {
			efx.Stop ();
		}
	}

	protected virtual void Update()
	{
	    if (this.attackEfx == null)
	    {
	        return;
	    }

        this.currentSoundValue = Middle.Config.Instance.Sound;
	    if (this.currentSoundValue != this.lastSoundValue)
	    {
	        foreach (var efx in this.attackEfx)
	        {
	            efx.volume = this.currentSoundValue ? 1 : 0;
	        }
	    }

	    this.lastSoundValue = this.currentSoundValue;
	}
}
