// Stand-in for NGUI's UIButton and EventDelegate: an enabled flag, the normal sprite's name, and the onClick methods (with an optional argument) run on the "OnClick" message.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] bool mIsEnabled = true;
    [SerializeField] string mNormalSprite;

    /// <summary>False while either the component or the button is disabled; a disabled button ignores clicks.</summary>
    public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }
    public string normalSprite { get { return mNormalSprite; } set { mNormalSprite = value; } }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

/// <summary>A method on a target behaviour, called by name (as wired in the editor).</summary>
[Serializable]
public class EventDelegate
{
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [SerializeField] object mParameter;

    public EventDelegate() { }

    /// <summary>With the argument the editor sets for a method that takes one.</summary>
    public EventDelegate(MonoBehaviour target, string methodName, object parameter) : this(target, methodName)
    {
        mParameter = parameter;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public void Execute()
    {
        if (mTarget != null) Engine.Call(mTarget, mMethodName, mParameter);
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray()) del.Execute();
    }
}
