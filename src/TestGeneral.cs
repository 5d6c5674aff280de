/*
 * Times how long it takes to schedule numberOfTests calls to SomeFunction in two different ways,
 * run from the inspector context menu, and logs the elapsed milliseconds after each loop.
 */
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
public class TestGeneral : MyCustom.CustomMonoBehaviour
{
    [SerializeField]int numberOfTests = 100;
    [ContextMenu("Test")]
    void Test()
    {
        Stopwatch sw = new Stopwatch();
        sw.Start();
        for (int i = 0; i < numberOfTests; i++)
        {
            // Only the scheduling is timed here; the scheduled calls themselves run about one
            // second later, after the stopwatch has already stopped.
            Invoke("SomeFunction", 1);
        }
        sw.Stop();
        Debug.LogFormat("Invoke: {0}",sw.ElapsedMilliseconds);
        sw.Restart();
        for (int i = 0; i < numberOfTests; i++)
        {
            CustomInvoke(SomeFunction, 1);
        }
        sw.Stop();
        Debug.LogFormat("CustomInvoke: {0}", sw.ElapsedMilliseconds);
    }
    void SomeFunction()
    {

    }
}
