/*
 * Gives rewards in list order, setting the shared context on each reward for the duration of its
 * GiveReward and clearing it afterwards. A null list or a null entry is skipped.
 */
using System.Collections.Generic;

namespace GeneralPackage.Scripts.Rewards
{
    public static class RewardManager
    {
        public static void TryGiveReward(List<RewardData> rewards, ContextRewardData contextRewardData)
        {
            if (rewards == null)
            {
                return;
            }
            
            foreach (var rewardData in rewards)
            {
                TryGiveReward(rewardData, contextRewardData);
            }
        }
        
        public static void TryGiveReward(RewardData reward, ContextRewardData contextRewardData)
        {
            if (reward == null)
            {
                return;
            }

            // The same context object is passed to every reward in a list.
            reward.InitContext(contextRewardData);
            reward.GiveReward();
            // If GiveReward throws, this line is not reached and the context stays set on the
            // reward.
            reward.ClearContext();
        }
    }
}
