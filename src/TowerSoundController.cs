/*
 * Plays tower upgrade, hellfire, placement and denied sounds through the shared sound effect
 * manager, alongside the attack sounds set up by the base class. The clips are copied from their
 * prefab AudioSources once and kept in serialized hidden fields.
 */
using GALDETRO.Core;
using UnityEngine;

public class TowerSoundController: UnitSoundController {

	public AudioSource upgradeStartSfxPrefab;
	public AudioSource hellfireStartSfxPrefab;
	public AudioSource placeSfxPrefab;
	public AudioSource deniedSfxPrefab;

	[HideInInspector]
	[SerializeField]
	private AudioClip upgradeStartEfx;
	[HideInInspector]
	[SerializeField]
	private AudioClip hellfireStartEfx;
	[SerializeField]
	[HideInInspector]
	private AudioClip placeSfx;
	[SerializeField]
	[HideInInspector]
	private AudioClip deniedSfx;

	[HideInInspector]
	[SerializeField]
	private bool isPrototypeInitialized;

	private ISoundFxManager soundFxManager;

	protected override void Awake()
    {
		base.Awake ();

		this.PrototypeInitialize();
		// The manager is looked up after the base setup and must exist before any play method
		// runs.
		this.soundFxManager = SoundFxManager.Instance;
	}

	private void PrototypeInitialize() {
		// The flag is serialized, so a copy of an already initialized object skips this step and
		// keeps the copied clip references.
		if (this.isPrototypeInitialized)
		{
			return;
		}

		this.isPrototypeInitialized = true;

        this.upgradeStartEfx = this.upgradeStartSfxPrefab.clip;
        this.hellfireStartEfx = this.hellfireStartSfxPrefab.clip;
        this.placeSfx = this.placeSfxPrefab.clip;
        this.deniedSfx = this.deniedSfxPrefab.clip;
    }

	public void StartUpgrade(){
		// A missing clip is skipped without playing anything.
		if (this.upgradeStartEfx) {
			this.soundFxManager.PlayEffect (this.upgradeStartEfx, 1);
		}
	}

	public void HellfireStart(){
		if (this.hellfireStartEfx) {
			this.soundFxManager.PlayEffect (this.hellfireStartEfx, 1);
		}
	}

	public void Place(){
		if (this.placeSfx) {
			this.soundFxManager.PlayEffect (this.placeSfx, 1);
		}
	}

	public void Denied(){
		if (this.deniedSfx) {
			this.soundFxManager.PlayEffect (this.deniedSfx, 1);
		}
	}
}
