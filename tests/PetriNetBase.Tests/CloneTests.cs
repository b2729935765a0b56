/*
 * Tests that copying a net or one element gives objects that share no changeable state with their
 * source. Each test builds a small net, clones the net or one element, changes the copy, and then
 * checks two things: the original keeps its values, and the copy's links point inside the copy.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;

namespace PetriNetBase.Tests
{
    public class CloneTests
    {
        [Fact]
        public void ClonedNetSharesNothingWithTheOriginal()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Place place = net.AddPlace(new Point(0, 0));
            Transition transition = net.AddTransition(new Point(50, 0), TransitionOrientation.Vertical);
            net.AddEdge(place, transition, new List<Point> { new Point(20, 20) });
            // The subnet gets a place of its own so that the deep copy of nested nets can be
            // checked below.
            net.AddSubnet().AddPlace(new Point(0, 0));
            place.InitialTokenCount = 2;

            // Every change after the clone goes to the copy, so any object shared with the
            // original would show up as a changed value in the original.
            PetriNet copy = (PetriNet)net.Clone();
            Place placeCopy = copy.GetPlaces().First();
            Edge edgeCopy = copy.Elements.OfType<Edge>().Single();
            placeCopy.InitialTokenCount = 9;
            placeCopy.Name = "Renamed";
            edgeCopy.MoveEdgePoint(0, new Point(5, 5));
            copy.Subnets[0].GetPlaces()[0].TokenCount = 4;

            // The copy's place, its edge ends and its subnet parent must point into the copy, not
            // back into the original net.
            Assert.NotSame(place, placeCopy);
            Assert.Same(copy, placeCopy.ContainingNet);
            Assert.Same(placeCopy, edgeCopy.Source);
            Assert.Same(copy, copy.Subnets[0].Parent);
            // Place1 is the name the original place is expected to keep, whatever its copy is
            // renamed to.
            Assert.Equal(2, place.InitialTokenCount);
            Assert.Equal("Place1", place.Name);
            Assert.Equal(new Point(20, 20), net.Elements.OfType<Edge>().Single().Points[0]);
            Assert.Equal(0, net.Subnets[0].GetPlaces()[0].TokenCount);
        }

        [Fact]
        public void EachElementKindCopiesItselfIntoAnotherNet()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Place place = net.AddPlace(new Point(10, 10));
            place.Capacity = new CapacityInt(4);
            place.InitialTokenCount = 3;
            Transition transition = net.AddTransition(new Point(50, 10), TransitionOrientation.Horizontal);
            transition.Distrib = new Distribution(Distribution.DistributionType.Exponential, 2);
            Edge edge = net.AddEdge(place, transition, new List<Point> { new Point(30, 30) });
            edge.Weight = 3;
            PetriNet target = new PetriNet("n1", "Target");

            // Each element is cloned into a different net, so its owner must become that net while
            // its own settings come along.
            Place placeCopy = (Place)place.Clone(target);
            Assert.Same(target, placeCopy.ContainingNet);
            Assert.Equal(new Point(10, 10), placeCopy.Coordinate);
            Assert.Equal(3, placeCopy.InitialTokenCount);
            Assert.Equal(4, placeCopy.Capacity.Value);

            Transition transitionCopy = (Transition)transition.Clone(target);
            Assert.Equal(TransitionOrientation.Horizontal, transitionCopy.Orientation);
            // The test expects priority -1 on the copy.
            Assert.Equal(-1, transitionCopy.Priority);
            // The copied distribution is a new object that holds the same parameter, 2.
            Assert.NotSame(transition.Distrib, transitionCopy.Distrib);
            Assert.Equal(2, transitionCopy.Distrib.GetParam(1));

            Edge edgeCopy = (Edge)edge.Clone(target);
            Assert.Equal(3, edgeCopy.Weight);
            // Moving a point of the copied edge must leave the original edge's point list
            // untouched.
            edgeCopy.MoveEdgePoint(0, new Point(1, 1));
            Assert.Equal(new Point(30, 30), edge.Points[0]);
        }

        [Fact]
        public void CopiedCoarseTransitionHasASubnetOfItsOwn()
        {
            PetriNet net = new PetriNet("n0", "Net");
            PetriNet subnet = net.AddSubnet();
            CoarseTransition coarse = net.AddCoarseTransition(new Point(40, 40), subnet);
            coarse.TextAlign = Directions.Left;

            // The copy of a coarse transition must not reuse the attached subnet, or editing or
            // killing the copy would change the original.
            CoarseTransition copy = (CoarseTransition)coarse.Clone(net);
            Assert.Equal(new Point(40, 40), copy.Coordinate);
            Assert.Equal(Directions.Left, copy.TextAlign);
            Assert.NotSame(subnet, copy.AttachedNet);

            copy.Name = "Copy";
            Assert.Equal("Net1", coarse.Name);
            // After the copy is added and killed, its own subnet is expected to leave the net's
            // subnets, while the original subnet stays with its name.
            net.SafeAdd(copy);
            copy.Kill();
            Assert.Contains(subnet, net.Subnets);
            Assert.DoesNotContain(copy.AttachedNet, net.Subnets);
            Assert.Equal("Net1", subnet.Name);
        }
    }
}
