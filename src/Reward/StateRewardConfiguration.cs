/*
 * Reward configuration made of three ordered lists: CTL-based rewards, place rate rewards and
 * transition impulse rewards. Equality checks the base class first and then compares each list
 * element by element in order, so the same rewards in a different order make two configurations
 * unequal.
 */
using System;
using System.Collections.Generic;

namespace PetriNetBase.Reward
{
    [Serializable]
    public class StateRewardConfiguration : RewardBase
    {
        public StateRewardConfiguration(string configurationName)
            : base(configurationName)
        {
            CtlBasedRewards = new List<CtlReward>();
            PlaceRateRewards = new List<SimpleReward>();
            TransitionImpulseRewards = new List<SimpleReward>();
        }

        /// <summary>
        /// The internal parameterless constructor leaves all three lists null; the named
        /// constructor creates them empty.
        /// </summary>
        internal StateRewardConfiguration() : base() { }

        public List<CtlReward> CtlBasedRewards { get; set; }
        public List<SimpleReward> PlaceRateRewards { get; set; }
        public List<SimpleReward> TransitionImpulseRewards { get; set; }



        protected bool Equals(StateRewardConfiguration other)
        {
            // The base class comparison runs before any list is touched.
            if(!base.Equals(other))
                return false;

            // Counts are compared up front so the index loops below cannot run past the end of the
            // shorter list.
            if (CtlBasedRewards.Count != other.CtlBasedRewards.Count
                || PlaceRateRewards.Count != other.PlaceRateRewards.Count
                || TransitionImpulseRewards.Count != other.TransitionImpulseRewards.Count)
                return false;

            for(int i = 0; i < CtlBasedRewards.Count; i++)
                if (!CtlBasedRewards[i].Equals(other.CtlBasedRewards[i]))
                    return false;

            for (int i = 0; i < PlaceRateRewards.Count; i++)
                if (!PlaceRateRewards[i].Equals(other.PlaceRateRewards[i]))
                    return false;

            // Element comparison uses each reward's own value equality, so separate but identical
            // reward objects match.
            for (int i = 0; i < TransitionImpulseRewards.Count; i++)
                if (!TransitionImpulseRewards[i].Equals(other.TransitionImpulseRewards[i]))
                    return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((StateRewardConfiguration)obj);
        }
    }
}
