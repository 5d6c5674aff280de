/*
 * Fades this object's SpriteRenderer with DOTween: FadeIn jumps to transparent white and tweens to
 * inAlpha over inTime, while FadeOut tweens from the current alpha to outAlpha.
 */
using UnityEngine;
using DG.Tweening;

public class BasicEffect : MonoBehaviour
{
    [Range(0, 1)]
    public float outAlpha;
    public float inTime;
    public float outTime;
    [Range(0, 1)]
    public float inAlpha = 1;

    public void FadeIn()
    {
        // Setting the colour resets any tint to white, so every fade-in starts fully transparent.
        transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        transform.GetComponent<SpriteRenderer>().DOFade(inAlpha, inTime);
    }

    public void FadeOut()
    {
        transform.GetComponent<SpriteRenderer>().DOFade(outAlpha, outTime);
    }
}
