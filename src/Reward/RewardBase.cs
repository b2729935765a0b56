using System;

namespace PetriNetBase.Reward
{
    /// <summary>
    /// Base of the reward configurations. A configuration is known by its name, so equality and
    /// hashing use only ConfigurationName.
    /// </summary>
    [Serializable]
    public class RewardBase
    {
        public RewardBase()
        {
        }

        public RewardBase(string configurationName)
        {
            ConfigurationName = configurationName;
        }

        public string ConfigurationName { get; set; }

        protected bool Equals(RewardBase other)
        {
            return string.Equals(ConfigurationName, other.ConfigurationName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((RewardBase)obj);
        }

        public override int GetHashCode()
        {
            return ConfigurationName != null ? ConfigurationName.GetHashCode() : 0;
        }
    }
}
