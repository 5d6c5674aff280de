using UnityEngine;
using WorldMap;
using System.Collections.Generic;

/// <summary>
/// Button that, after the base click behaviour, unlocks every tower selection button in its list.
/// The list starts empty, so only towers assigned to it, for example in the Inspector, get
/// unlocked.
/// </summary>
public class UnlockAllTower : ButtonController
{   

    public List<SelectTowerButtonController> towers = new List<SelectTowerButtonController>();

    public override void OnClick()
    {
        base.OnClick();
        foreach(SelectTowerButtonController sel in towers)
        {
            sel.Unlock();
        }
    }
}
