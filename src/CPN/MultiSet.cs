using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// A multiset: each distinct element with the number of times it occurs. Elements are compared
    /// by their own Equals and GetHashCode, and an element whose count drops to 0 is gone.
    /// Enumeration gives one pair of element and count per distinct element.
    /// </summary>
    [Serializable]
    public class MultiSet<T> : IEnumerable<KeyValuePair<T, int>>
    {
        private Dictionary<T, int> counts = new Dictionary<T, int>();

        public void AddElement(T element)
        {
            AddMultipleElement(element, 1);
        }

        public void AddMultipleElement(T element, int multiplicity)
        {
            if (multiplicity <= 0)
                return;
            int count;
            counts.TryGetValue(element, out count);
            counts[element] = count + multiplicity;
        }

        public bool HasElement(T element)
        {
            return counts.ContainsKey(element);
        }

        /// <summary>
        /// Takes away one occurrence; an absent element is left alone.
        /// </summary>
        public void RemoveElement(T element)
        {
            int count;
            if (!counts.TryGetValue(element, out count))
                return;
            if (count > 1)
                counts[element] = count - 1;
            else
                counts.Remove(element);
        }

        public void Clear()
        {
            counts.Clear();
        }

        /// <summary>
        /// Adds the contents of this multiset to target, which keeps what it already holds.
        /// </summary>
        public void CopyTo(MultiSet<T> target)
        {
            foreach (KeyValuePair<T, int> pair in counts)
            {
                target.AddMultipleElement(pair.Key, pair.Value);
            }
        }

        public MultiSet<T> MakeCopy()
        {
            MultiSet<T> copy = new MultiSet<T>();
            CopyTo(copy);
            return copy;
        }

        /// <summary>
        /// Keeps in this multiset only what both hold, each element with the smaller count.
        /// </summary>
        public void Intersect(MultiSet<T> other)
        {
            foreach (T element in counts.Keys.ToList())
            {
                int otherCount;
                other.counts.TryGetValue(element, out otherCount);
                if (otherCount == 0)
                    counts.Remove(element);
                else if (otherCount < counts[element])
                    counts[element] = otherCount;
            }
        }

        public List<T> ElementsWithoutMultiplicity
        {
            get { return counts.Keys.ToList(); }
        }

        /// <summary>
        /// The number of elements, each counted as often as it occurs.
        /// </summary>
        public int ElementCount
        {
            get { return counts.Values.Sum(); }
        }

        public IEnumerator<KeyValuePair<T, int>> GetEnumerator()
        {
            return counts.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override bool Equals(object obj)
        {
            MultiSet<T> other = obj as MultiSet<T>;
            if (other == null || other.counts.Count != counts.Count)
                return false;
            foreach (KeyValuePair<T, int> pair in counts)
            {
                int otherCount;
                if (!other.counts.TryGetValue(pair.Key, out otherCount) || otherCount != pair.Value)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Independent of the order of the elements, so equal multisets hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;
            foreach (KeyValuePair<T, int> pair in counts)
            {
                hash += pair.Key.GetHashCode() * 31 + pair.Value;
            }
            return hash;
        }
    }
}
