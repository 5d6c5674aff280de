/*
 * Calls TestSaveSlot once from Start; because that method's body is empty, the component has no
 * visible effect.
 */
using UnityEngine;
using Middle;
using Data;

public class TestSaveData : MonoBehaviour 
{
    // Use this for initialization
    void Start () 
    {
        TestSaveSlot();
    }
    
    // Update is called once per frame
    void Update () 
    {
    
    }

    void TestSaveSlot()
    {

    }
}
