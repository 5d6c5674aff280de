/*
 * A persistent loading overlay made of two trapdoor halves and a progress bar. Close slides the
 * halves to their starting positions so they cover the screen. Open waits one second and then
 * slides them out to the configured outer positions. Reload covers the screen while percent is
 * animated, then asks GameplayManager to reload and reopens the doors. Update copies percent into
 * the bar fill and the percentage text every frame.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class TrapdoorController : MonoBehaviour {

	public GameObject topTrapdoor;
	public GameObject botTrapdoor;

	public GameObject loadingBar;
	public Text text;

	public Vector3 topOfTopTrapdoor;
	private Vector3 botOfTopTrapdoor;
	private Vector3 topOfBotTrapdoor;
	public Vector3 botOfBotTrapdoor;
	public float duaration;
	
	public static TrapdoorController Instance { get; set; }

	public float percent = 1;

	Image loading;
	Canvas canvas;

	void Awake() {
		// The first instance is kept; copies created by later scene loads destroy themselves.
		if (Instance) Destroy(this.gameObject);
		else       Instance  = this;
	}

	void Start() {
		// The positions the halves have at Start are stored as the closed positions, so the halves
		// must be placed closed in the scene.
		botOfTopTrapdoor = topTrapdoor.transform.localPosition;
		topOfBotTrapdoor = botTrapdoor.transform.localPosition;
		DontDestroyOnLoad(gameObject);
		loading	= loadingBar.GetComponent<Image>();
		canvas	= GetComponent<Canvas>();
	}

	public void Close()
	{
		percent = 0;
		topTrapdoor.transform
			.DOLocalMoveY(botOfTopTrapdoor.y, duaration).SetEase(Ease.InBack).SetUpdate(true);
		botTrapdoor.transform
			.DOLocalMoveY(topOfBotTrapdoor.y, duaration).SetEase(Ease.InBack).SetUpdate(true)
			.OnComplete(OnCompleteClose);
	}

	public void Open()
	{
		StartCoroutine(IEOpen(1f));
	}

	IEnumerator IEOpen(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		topTrapdoor.transform
			.DOLocalMoveY(topOfTopTrapdoor.y, duaration).SetEase(Ease.OutCirc).SetUpdate(true);
		botTrapdoor.transform
			.DOLocalMoveY(botOfBotTrapdoor.y, duaration).SetEase(Ease.OutCirc).SetUpdate(true);
	}

	void OnCompleteClose () {
		Time.timeScale = 1;
	}

	void Update () {
		// Camera.main changes between scenes, so the canvas camera is assigned again whenever it
		// is lost.
		if(GetComponent<Canvas>().worldCamera == null) {
			GetComponent<Canvas>().worldCamera = Camera.main;
		}
		loading.fillAmount = percent;
		// The int cast truncates, so a percent of 0.99 shows as "99%" and 0.999 also shows as
		// "99%".
		text.text = "" + (int)(percent * 100) + "%";
	}

	public void Reload()
	{
		percent = 0;
		// Animates percent from 0 to 0.99 over half of duaration, matching the length of the door
		// movement below.
		DOTween.To(()=> percent, x=> percent = x, 0.99f, duaration/2);
		topTrapdoor.transform.DOLocalMoveY(botOfTopTrapdoor.y, duaration/2).SetEase(Ease.InBack).SetUpdate(true);
		botTrapdoor.transform.DOLocalMoveY(topOfBotTrapdoor.y, duaration/2).SetEase(Ease.InBack).SetUpdate(true)
			.OnComplete(OnReloadComplete);
	}

	void OnReloadComplete()
	{
		SingletonMonoBehaviour<Gameplay.GameplayManager>.Instance.StartReload();
		StartCoroutine(IEOnReloadComplete());
	}

	IEnumerator IEOnReloadComplete()
	{
		// Waits 0.3 s before reopening, and Open then adds its own one-second delay before the
		// doors move.
		yield return new WaitForSeconds(0.3f);
		Open();
		SingletonMonoBehaviour<Gameplay.GameplayManager>.Instance.ShowAfterReload();
	}
}
