namespace Middle
{
    public enum GameMode
    {
        CampaignMode,
        EndlessMode
    }
}
