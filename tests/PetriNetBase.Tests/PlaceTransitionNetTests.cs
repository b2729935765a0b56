/*
 * Builds place/transition nets in code and checks what they record. The tests cover node names and
 * ids, the arc lists of each end, hit testing and moving, the clamping of token counts to a
 * capacity, the allocation of ids after ids are set by hand, and the features GetNetType reports
 * across a subnet. Each test works on a net of its own.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;

namespace PetriNetBase.Tests
{
    public class PlaceTransitionNetTests
    {
        [Fact]
        public void NetBuiltInCodeHoldsItsArcsAndFindsAndMovesElements()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Place source = net.AddPlace(new Point(50, 50));
            Place blocker = net.AddPlace(new Point(100, 120));
            Transition transition = net.AddTransition(new Point(100, 50), TransitionOrientation.Vertical);
            // The list gives the arc one bend point, which the test later moves.
            Edge weighted = net.AddEdge(source, transition, new List<Point> { new Point(75, 30) });
            weighted.Weight = 2;
            Edge inhibitor = net.AddEdge(blocker, transition, null);
            inhibitor.Inhibitor = true;
            blocker.Capacity = new CapacityInt(3);
            transition.Priority = 7;

            // Nodes are named per kind in creation order. The three nodes and two arcs make five
            // elements, all with distinct ids.
            Assert.Equal(new[] { "Place1", "Place2", "Transition1" }, net.Elements.OfType<Node>().Select(n => n.Name));
            Assert.Equal(5, net.Elements.Select(e => e.Id).Distinct().Count());
            // Each arc appears in its transition's input list and its source's output list, in the
            // order the arcs were added.
            Assert.Equal(new[] { weighted, inhibitor }, transition.InputEdges);
            Assert.Equal(new[] { weighted }, source.OutputEdges);
            Assert.True(inhibitor.Inhibitor);
            Assert.Equal(7, transition.Priority);
            Assert.False(blocker.Capacity.IsUnlimited);

            // (58,42) lies 8 from the place centre (50,50) on each axis, and (104,58) is close to
            // the transition at (100,50). A point far from every element gives null.
            Assert.Same(source, net.GetElement(new Point(58, 42)));
            Assert.Same(transition, net.GetElement(new Point(104, 58)));
            Assert.Null(net.GetElement(new Point(300, 300)));

            // Move takes an offset, not a position. The place goes from (50,50) plus (100,100) to
            // (150,150), and the bend point from (75,30) plus (0,10) to (75,40). Hit testing then
            // follows the new coordinate.
            source.Move(new Point(100, 100));
            weighted.Move(new Point(0, 10));
            Assert.Equal(new Point(150, 150), source.Coordinate);
            Assert.Equal(new Point(75, 40), weighted.Points[0]);
            Assert.Same(source, net.GetElement(new Point(155, 155)));
        }

        [Fact]
        public void PlaceCountsStayWithinCapacity()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Place place = net.AddPlace(new Point(0, 0));
            place.InitialTokenCount = 5;
            // A capacity of 3 set after an initial count of 5 clamps both the initial and the
            // current count to 3. Later assignments are held within 0 to 3: 4 becomes 3 and -2
            // becomes 0.
            place.Capacity = new CapacityInt(3);
            Assert.Equal(3, place.TokenCount);
            Assert.Equal(3, place.InitialTokenCount);

            place.TokenCount = 4;
            Assert.Equal(3, place.TokenCount);
            place.TokenCount = -2;
            Assert.Equal(0, place.TokenCount);
        }

        [Fact]
        public void NewIdsNeverRepeatOneLoadedFromAFile()
        {
            PetriNet net = new PetriNet("n0", "Net");
            net.AddPlace(new Point(0, 0));
            net.AddPlace(new Point(0, 0));
            net.AddPlace(new Point(0, 0)).Id = "id4";

            // RefreshNextId gives one more than the largest numbered id in the net: id4 gives 5,
            // and id12 later gives 13. A new element therefore can't reuse an id that was set by
            // hand or loaded from a file.
            Assert.Equal(5, net.RefreshNextId());
            Assert.Equal("id5", net.AddPlace(new Point(0, 0)).Id);

            net.Elements.Last().Id = "id12";
            Assert.Equal(13, net.RefreshNextId());
        }

        [Fact]
        public void NetTypeTellsWhatTheNetUses()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Place place = net.AddPlace(new Point(0, 0));
            Transition first = net.AddTransition(new Point(50, 0), TransitionOrientation.Vertical);
            Transition second = net.AddTransition(new Point(90, 0), TransitionOrientation.Vertical);
            NetType plain = net.GetNetType();
            // Plain nodes without arcs report none of the features.
            Assert.False(plain.HasInhibitorArc || plain.HasCapacity || plain.HasPriority || plain.HasTimedTransition || plain.HasHierarchy || plain.HasColouredNode);

            net.AddEdge(place, first, null).Inhibitor = true;
            place.Capacity = new CapacityInt(2);
            second.Priority = 5;
            PetriNet subnet = net.AddSubnet();
            subnet.AddTransition(new Point(0, 0), TransitionOrientation.Vertical).Distrib = new Distribution(Distribution.DistributionType.Fix, 1);

            // Asked of the subnet, the net type includes features of the parent net (inhibitor
            // arc, capacity, priority) as well as the hierarchy and the subnet's timed transition.
            NetType type = subnet.GetNetType();
            Assert.True(type.HasInhibitorArc && type.HasCapacity && type.HasPriority && type.HasTimedTransition && type.HasHierarchy);
            Assert.False(type.HasColouredNode);

            Transition inner = subnet.Elements.OfType<Transition>().Single();
            // HasPriority depends on whether priorities differ, not on their values. With all
            // three equal it is false; once the subnet's transition gets 5 it is true again, so
            // transitions inside the subnet count when the root net is asked.
            second.Priority = inner.Priority = first.Priority;
            Assert.False(net.GetNetType().HasPriority);
            inner.Priority = 5;
            Assert.True(net.GetNetType().HasPriority);
        }
    }
}
