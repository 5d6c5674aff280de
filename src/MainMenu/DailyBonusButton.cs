/*
 * Unity component whose Start and Update callbacks contain no statements.
 */
namespace MainMenu
{
    using UnityEngine;

    public class DailyBonusButton : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
        }
    }
}
