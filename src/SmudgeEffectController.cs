/*
 * Smudge that fades out over timeLive seconds after each enable, and asks the base class to return
 * it to the pool when that time is up.
 */
using UnityEngine;

public class SmudgeEffectController : EffectsController 
{
	public float timeLive = 5f;
	private float countTime;
	private Renderer renderer;
	
    public SmudgeEffectController()
    {
    }

    public void Awake()
	{
		renderer = GetComponent<Renderer>();
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		Init();
	}
	
	private void Init ()
	{
		countTime = 0;
        ReturnToPool(timeLive);
	}

	private void Update ()
	{
		countTime += Time.deltaTime;
		
		Color color = renderer.material.color;
		// Alpha falls linearly from 1 to 0; with timeLive 5 it is 0.5 after 2.5 seconds, and
		// timeLive must be above zero.
		color.a = (timeLive - countTime) / timeLive;
		renderer.material.color = color;
	}
}
