/*
 * Base of the world map's groups of buttons (towers to choose, chosen tower slots, special
 * weapons): the member objects, in the order they are shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroupController : MonoBehaviour
{
    [SerializeField]
    protected List<GameObject> listMemebers = new List<GameObject>();
}
