/// <summary>
/// Global holder of the shared flying reward animator.
/// </summary>
public class Game
{
    public static Game Instance { get; private set; } = new Game();

    public FlyingRewardAnimator FlyingRewardAnimator { get; private set; } = new FlyingRewardAnimator();
}
