/*
 * From the inspector's context menu, sets the sorting layer and order of the renderer on this
 * object's ParticleSystem. The private, unserialized values cannot be changed in the inspector.
 */
using UnityEngine;

public class SortingLayerSetter : MonoBehaviour
{
	private string LAYER_NAME = "BulletLow";
	private int LAYER_ORDER = 200;

	[ContextMenu("SetSortingLayer")]
	public void SetSortingLayer()
	{
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = LAYER_NAME;
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = LAYER_ORDER;
	}
}
