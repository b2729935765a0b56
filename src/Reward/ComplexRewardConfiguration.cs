/*
 * A reward configuration that adds nothing to what RewardBase holds.
 */
using System;

namespace PetriNetBase.Reward
{
    [Serializable]
    public class ComplexRewardConfiguration : RewardBase
    {
        public ComplexRewardConfiguration()
            : base()
        {
        }
    }
}
