namespace Middle
{
    /// <summary>
    /// A map's progress, stored as its int in the save slot. Lock is below zero and each star count
    /// is its own value, so a greater status is a better result.
    /// </summary>
    public enum MapStatus
    {
        Lock = -1,
        ZeroStar = 0,
        OneStar = 1,
        TwoStar = 2,
        ThreeStar = 3,
        FourStar = 4,
        FiveStar = 5
    }
}
