/*
 * Creates the attack sound sources for a tower effect once, attaching them to the effect's parent
 * when it has one.
 */
using UnityEngine;

public class TowerEffectSoundController: UnitSoundController {

	[SerializeField]
	[HideInInspector]
	private bool isPrototypeInitialized;

    /// <summary>
    /// base.Awake is not called, so the cached sound flags start false until the first base Update
    /// reads the setting.
    /// </summary>
    protected override void Awake()
    {
        this.PrototypeInitialize();
	}

	private void PrototypeInitialize() {
		if (this.isPrototypeInitialized)
		{
			return;
		}

		this.isPrototypeInitialized = true;
		this.attackEfx = new AudioSource[this.attackEfxPrefab.Length];

		for (int i = 0; i < this.attackEfxPrefab.Length; i++) { 
			this.attackEfx[i] = Instantiate (this.attackEfxPrefab [i]);

            if (this.transform.parent != null)
            {
                this.attackEfx[i].transform.parent = this.transform.parent;
            }
            else
            {
                this.attackEfx[i].transform.parent = this.transform;
            }
        }
	}
}
