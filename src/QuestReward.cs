/// <summary>
/// A stamina reward that Give adds to the player's tank.
/// </summary>
public class QuestReward
{
    public int Stamina { get; set; }

    public void Give(bool showAnimation, bool saveProgress, DropManager.RandomSeed seed)
    {
        StaminaManager.Instance.AddStamina(this.Stamina);
    }
}
