using System;
using UnityEngine;

/// <summary>
/// Rewards fly from where they were won. The flight itself is the renderer's: it is logged.
/// </summary>
public class FlyingRewardAnimator
{
    public void AnimateReward(QuestReward reward, Action<RewardType, Positions> setPositions, Action onComplete, FlyingMoney.Options options, Transform parent, bool instant)
    {
        if (reward.Stamina > 0)
        {
            Positions positions = new Positions();
            setPositions(RewardType.Stamina, positions);
            Debug.Log("Reward flies: stamina +" + reward.Stamina + " from " + positions.StartPosition.Position);
        }
    }

    public class Positions
    {
        public FlyingMoney.AnimPosition StartPosition { get; set; }
    }
}
