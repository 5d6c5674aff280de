/*
 * From the inspector's context menu, moves this object's particle renderer to the layer named in
 * LAYER_NAME and leaves its sorting order unchanged.
 */
using UnityEngine;

public class SortingLayerSetter2 : MonoBehaviour {
    public string LAYER_NAME = "BulletLow";

    [ContextMenu("SetSortingLayer")]
    public void SetSortingLayer()
    {
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = LAYER_NAME;
    }

}
