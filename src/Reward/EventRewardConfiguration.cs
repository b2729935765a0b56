/*
 * Reward configuration built from a CTL source, a CTL target, a function and a set of transition
 * ids. Only the named constructor creates the set; the parameterless one leaves it null.
 */
using System;
using System.Collections.Generic;

namespace PetriNetBase.Reward
{
    [Serializable]
    public class EventRewardConfiguration : RewardBase
    {
        public EventRewardConfiguration()
            : base()
        {
        }

        public EventRewardConfiguration(string configName)
            : base(configName)
        {
            SelectedTransitionIds = new HashSet<string>();
        }

        public string CtlSource { get; set; }
        public string CtlTarget { get; set; }
        public string Function { get; set; }
        public HashSet<string> SelectedTransitionIds { get; set; }
    }
}
