/*
 * Shows exactly one background from listBG, chosen by index, after hiding all of them.
 */
using UnityEngine;
using System.Collections.Generic;
using WorldMap;

public class WikiBackgroundController : MonoBehaviour {

    public List<GameObject> listBG = new List<GameObject>();
    public WikiBackgroundController()
    {
    }

    public void SetupBackground(int index)
    {
        foreach (GameObject obj in listBG)
        {
            obj.SetActive(false);
        }
        // An index outside listBG throws after every background has already been hidden.
        listBG[index].SetActive(true);
    }
}
