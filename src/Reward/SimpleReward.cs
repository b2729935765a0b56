/*
 * Scale factor tied to a net element by id and name, with value equality over all three
 * properties.
 */
using System;

namespace PetriNetBase.Reward
{
    [Serializable]
    public class SimpleReward
    {
        public string ElementId { get; set; }
        public double ScaleFactor { get; set; }
        public string ElementName { get; set; }


        protected bool Equals(SimpleReward other)
        {
            // ScaleFactor is compared with double.Equals, so NaN equals NaN here, while 0.1 + 0.2
            // still differs from 0.3.
            return string.Equals(ElementId, other.ElementId) && ScaleFactor.Equals(other.ScaleFactor) && string.Equals(ElementName, other.ElementName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((SimpleReward)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Null strings hash as 0; each further hash is folded in by multiplying by 397 and
                // XORing, and overflow wraps inside unchecked.
                int hashCode = (ElementId != null ? ElementId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ScaleFactor.GetHashCode();
                hashCode = (hashCode * 397) ^ (ElementName != null ? ElementName.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
