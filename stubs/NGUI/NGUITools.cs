// Stand-in for NGUI's NGUITools helpers.
public static class NGUITools
{
    /// <summary>Sizes a sprite to its atlas entry's pixel size; false if it has none.</summary>
    public static bool SetNativeSize(UIWidget widget)
    {
        UISpriteData data = widget is UISprite sprite ? sprite.GetAtlasSprite() : null;
        if (data == null) return false;
        widget.SetDimensions(data.width, data.height);
        return true;
    }
}
