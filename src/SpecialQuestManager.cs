/*
 * Global registry of the map's quest state objects, with one object per quest, all created
 * together with the manager. The video quests can be reached only through GetVideoQuest by type,
 * and the others are plain properties.
 */
using System;

public class SpecialQuestManager
{
    private readonly VideoQuest coinsVideoQuest = new VideoQuest();
    private readonly VideoQuest staminaVideoQuest = new VideoQuest();

    public static SpecialQuestManager Instance { get; private set; } = new SpecialQuestManager();

    public SpecialQuest CrashQuest { get; private set; } = new SpecialQuest();

    public SpecialQuest RateGameQuest { get; private set; } = new SpecialQuest();

    public SpecialQuest Inbox { get; private set; } = new SpecialQuest();

    public SpecialQuest RouletteQuest { get; private set; } = new SpecialQuest();

    public SpecialQuest WeeklyEventQuest { get; private set; } = new SpecialQuest();

    public SpecialQuest TimeBoxesQuest { get; private set; } = new SpecialQuest();

    public CrossPromoQuest CrossPromoQuestDA { get; private set; } = new CrossPromoQuest("DA", "https://example.com/download");

    public VideoQuest GetVideoQuest(QuestType type)
    {
        switch (type)
        {
            case QuestType.CoinsVideo:
                return this.coinsVideoQuest;
            case QuestType.StaminaVideo:
                return this.staminaVideoQuest;
            default:
                // Only CoinsVideo and StaminaVideo have video quests; any other type, e.g. Trader,
                // throws ArgumentException.
                throw new ArgumentException("no video quest for " + type);
        }
    }
}
