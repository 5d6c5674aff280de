using UnityEngine;

using Data;
using WorldMap;
using System.Collections.Generic;

/// <summary>
/// Button that holds a list of map buttons; its click runs only the base button behaviour.
/// </summary>
public class UnlockAllMaps : ButtonController {

    public List<MapButtonController> maps = new List<MapButtonController>();

    public override void OnClick()
    {
        base.OnClick();
       
    }
}
