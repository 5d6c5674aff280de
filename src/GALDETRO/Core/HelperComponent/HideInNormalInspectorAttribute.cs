/*
 * Marks a serialized field that the inspector shows only in its debug view; it has no effect at
 * run time.
 */
using System;

namespace GALDETRO.Core.HelperComponent
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInNormalInspectorAttribute : Attribute
    {
    }
}
