/// <summary>
/// The kinds of reward the flight can show; Stamina is the only one.
/// </summary>
public enum RewardType
{
    Stamina
}
