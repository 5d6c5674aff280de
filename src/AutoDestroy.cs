using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float lifeTime = 3f;
    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, lifeTime);
    }
}
