namespace Parameter
{
    /// <summary>
    /// One row of the world map table. A struct, so a lookup past the end returns an empty value
    /// rather than null.
    /// </summary>
    public struct MapInfo
    {
        public int id;
        public string name;
        public int areaId;
        public int starCountRequirement;
        public string description;
    }
}
