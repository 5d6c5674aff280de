/*
 * Hellfire marker made of sprite children. CanHellFire shows it and tints the children green,
 * RunHellFire tints them red, and Stop hides it again.
 */
using UnityEngine;

public class HellfireController : EffectsController
{


    public HellfireController()
    {
    }

    public void CanHellFire()
    {
        gameObject.SetActive(true);
        // Only direct children are visited, and each one must carry a SpriteRenderer.
        foreach (Transform child in transform)
        {
            child.GetComponent<SpriteRenderer>().color = Color.green;
        }
    }

    public void RunHellFire()
    {
        foreach (Transform child in transform)
        {
            child.GetComponent<SpriteRenderer>().color = Color.red;
        }
    }


    public override void Stop()
    {
        base.Stop();
        gameObject.SetActive(false);
    }
}
