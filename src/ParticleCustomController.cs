/*
 * Particles that follow a target, such as the tyre marks behind a vehicle.
 */
using UnityEngine;

public class ParticleCustomController : MonoBehaviour
{
    public void Init(Transform target)
    {
    }
}
