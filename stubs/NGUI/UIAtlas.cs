// Stand-in for NGUI's UIAtlas and UISpriteData: a list of named sprites with their pixel sizes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        return spriteList.Find(s => s.name == name);
    }
}

[Serializable]
public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}
