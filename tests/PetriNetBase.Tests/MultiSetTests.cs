/*
 * Exercises a generic multiset on strings: counting, removal, copying, intersection and equality
 * by content. It also checks that a coloured place can lock a token with multiplicity two exactly
 * twice. Of adds each argument once, so a repeated argument raises that element's multiplicity.
 */
using System.Linq;
using PetriNetBase.CPN;
using Xunit;

namespace PetriNetBase.Tests
{
    public class MultiSetTests
    {
        private static MultiSet<string> Of(params string[] elements)
        {
            MultiSet<string> set = new MultiSet<string>();
            foreach (string element in elements)
                set.AddElement(element);
            return set;
        }

        [Fact]
        public void RemovingTakesOneOccurrenceAndDropsEmptyEntries()
        {
            MultiSet<string> set = Of("a", "a", "b");
            set.RemoveElement("a");
            // Removing the absent "c" leaves the set unchanged and does not fail. ElementCount
            // counts occurrences, so "a","a","b" less one "a" gives 2.
            set.RemoveElement("c");
            Assert.Equal(2, set.ElementCount);
            Assert.True(set.HasElement("a"));

            set.RemoveElement("a");
            Assert.False(set.HasElement("a"));
            // Once the last "a" is gone its entry disappears, and ElementsWithoutMultiplicity
            // lists only the distinct elements left.
            Assert.Equal(new[] { "b" }, set.ElementsWithoutMultiplicity);
        }

        [Fact]
        public void CopiesAddWithoutSharingAndIntersectKeepsTheCommonPart()
        {
            MultiSet<string> source = Of("a", "a", "b");
            MultiSet<string> target = Of("c");
            // CopyTo adds the source's occurrences into the target: 3 plus the existing "c" gives
            // 4. MakeCopy gives a set of its own, so removing "b" from the source afterwards
            // changes neither the copy nor the target.
            source.CopyTo(target);
            MultiSet<string> copy = source.MakeCopy();
            source.RemoveElement("b");
            Assert.Equal(4, target.ElementCount);
            Assert.True(Of("a", "b", "a").Equals(copy));

            copy.AddMultipleElement("d", 3);
            // Intersect keeps each element at the smaller of its two multiplicities. "a" becomes
            // min(2,1)=1 and "d" becomes min(3,2)=2, while "b" and "e" drop out.
            copy.Intersect(Of("a", "d", "d", "e"));
            Assert.True(Of("a", "d", "d").Equals(copy));
        }

        [Fact]
        public void EqualityIsByContentWhateverTheOrder()
        {
            Assert.True(Of("x", "y", "y").Equals(Of("y", "x", "y")));
            Assert.Equal(Of("x", "y", "y").GetHashCode(), Of("y", "x", "y").GetHashCode());
            Assert.False(Of("x", "y").Equals(Of("x", "y", "y")));
            Assert.False(Of("x", "y").Equals(Of("x", "z")));
            // Enumerating yields element and multiplicity pairs, here x with 1 and y with 2.
            Assert.Equal(new[] { 1, 2 }, Of("x", "y", "y").Select(pair => pair.Value).OrderBy(v => v));
        }

        [Fact]
        public void TokenOfMultiplicityTwoCanBeLockedTwice()
        {
            PetriNetBase.PetriNet net = ColouredNetTests.DeclaredNet();
            ColouredPlace place = ColouredNetTests.Place(net, 0, "col", "2`green");
            place.ResetTokens();
            ColouredDescartesToken green = place.Tokens.First().Key;

            // The same token can be locked as many times as it occurs, here twice. A third lock
            // fails until ClearTokenLocks releases every lock.
            Assert.True(place.LockToken(green));
            Assert.True(place.LockToken(green));
            Assert.False(place.LockToken(green));
            place.ClearTokenLocks();
            Assert.True(place.LockToken(green));
        }
    }
}
