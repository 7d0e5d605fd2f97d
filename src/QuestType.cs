/// <summary>
/// The kinds of map quest, each identifying one quest button.
/// </summary>
public enum QuestType
{
    CrashSupport,
    CoinsVideo,
    StaminaVideo,
    RateGame,
    DailyQuest,
    Trader,
    DownloadDA,
    Inbox,
    Roulette,
    TimeBoxes,
    WeeklyEvent
}
