/*
 * Reward pairing a CTL condition with a reward expression. Each new instance gets a random Guid,
 * but equality and hashing ignore the Guid and compare only the two expressions.
 */
using System;

namespace PetriNetBase.Reward
{
    [Serializable]
    public class CtlReward
    {
        public CtlReward()
        {
            Guid = System.Guid.NewGuid();
        }

        public Guid Guid { get; set; }
        public string CtlExpression { get; set; }
        public string RewardExpression { get; set; }


        protected bool Equals(CtlReward other)
        {
            return string.Equals(CtlExpression, other.CtlExpression) && string.Equals(RewardExpression, other.RewardExpression);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((CtlReward)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Null expressions hash as 0; the first hash is multiplied by 397 and XORed with
                // the second, and any overflow wraps inside unchecked.
                return ((CtlExpression != null ? CtlExpression.GetHashCode() : 0) * 397) ^ (RewardExpression != null ? RewardExpression.GetHashCode() : 0);
            }
        }

    }
}
