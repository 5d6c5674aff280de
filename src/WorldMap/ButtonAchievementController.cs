/*
 * Button whose click runs only the ButtonController base behaviour and adds nothing of its own.
 */
using Data;
using MyCustom;
using GALDETRO.Core;
using GALDETRO.Core.PlatformSpecific;

namespace WorldMap
{
    using UnityEngine;

    public class ButtonAchievementController : ButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
        }
    }
}
