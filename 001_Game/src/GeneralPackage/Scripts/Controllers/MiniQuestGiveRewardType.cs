namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// How a completed mini quest's reward was collected; sent with the reward analytics event.
    /// </summary>
    public enum MiniQuestGiveRewardType
    {
        Click,
        AutoClick,
        RewardedVideo,
        Force
    }
}
