/*
 * Plays the token game on small nets. The tests cover arc weights with capacity, inhibitor arcs,
 * priorities, timed transitions that move the net's logic time, and a subnet transition linked to
 * a parent place through a reference place. ResetNet restores the initial markings and the logic
 * time. FireTransition returns whether the transition fired. GetEnabledTransitions lists what may
 * fire, and its overload also reports deadlock and waiting through out parameters.
 */
using System.Collections.Generic;
using System.Drawing;
using Xunit;

namespace PetriNetBase.Tests
{
    public class TokenGameTests
    {
        [Fact]
        public void FiringMovesWeightedTokensUntilCapacityStopsItAndResetRestores()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Place input = net.AddPlace(new Point(0, 0));
            Place output = net.AddPlace(new Point(100, 0));
            Transition transition = net.AddTransition(new Point(50, 0), TransitionOrientation.Vertical);
            // One firing takes 2 tokens from the input and puts 3 into the output, so 5 and 0
            // become 3 and 3. A second firing would raise the output to 6, above its capacity of
            // 5. Nothing is then enabled although the input still holds 3 tokens, and a deadlock
            // is reported.
            net.AddEdge(input, transition, null).Weight = 2;
            net.AddEdge(transition, output, null).Weight = 3;
            input.InitialTokenCount = 5;
            output.Capacity = new CapacityInt(5);
            // ResetNet copies the initial counts into the current marking before the first firing,
            // and later puts them back.
            net.ResetNet();

            Assert.Equal(new TransitionNode[] { transition }, net.GetEnabledTransitions());
            Assert.True(net.FireTransition(transition, false));
            Assert.Equal(3, input.TokenCount);
            Assert.Equal(3, output.TokenCount);

            bool deadlock, waiting;
            Assert.Empty(net.GetEnabledTransitions(true, out deadlock, out waiting));
            Assert.True(deadlock);

            net.ResetNet();
            Assert.Equal(5, input.TokenCount);
            Assert.Equal(0, output.TokenCount);
        }

        [Fact]
        public void InhibitorArcBlocksOnceItsPlaceHoldsTheWeight()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Place blocker = net.AddPlace(new Point(0, 0));
            Transition transition = net.AddTransition(new Point(50, 0), TransitionOrientation.Vertical);
            Edge inhibitor = net.AddEdge(blocker, transition, null);
            inhibitor.Inhibitor = true;
            // An inhibitor arc of weight 2 blocks the transition once its place holds 2 tokens.
            // With 1 token the transition fires, and the inhibitor place keeps its token.
            inhibitor.Weight = 2;

            blocker.TokenCount = 1;
            Assert.Single(net.GetEnabledTransitions());
            net.FireTransition(transition, false);
            Assert.Equal(1, blocker.TokenCount);

            blocker.TokenCount = 2;
            Assert.Empty(net.GetEnabledTransitions());
        }

        [Fact]
        public void OnlyTheHighestPriorityTransitionsAreEnabled()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Place place = net.AddPlace(new Point(0, 0));
            Transition low = net.AddTransition(new Point(50, 0), TransitionOrientation.Vertical);
            Transition high = net.AddTransition(new Point(50, 50), TransitionOrientation.Vertical);
            Transition alsoHigh = net.AddTransition(new Point(50, 100), TransitionOrientation.Vertical);
            net.AddEdge(place, low, null);
            net.AddEdge(place, high, null);
            net.AddEdge(place, alsoHigh, null);
            // Both transitions at 200 are enabled, in the order they were added. The third
            // transition keeps its default priority and is left out although its place holds a
            // token.
            high.Priority = 200;
            alsoHigh.Priority = 200;
            place.TokenCount = 1;

            Assert.Equal(new TransitionNode[] { high, alsoHigh }, net.GetEnabledTransitions());
        }

        [Fact]
        public void TimedTransitionFiresOnlyOnceLogicTimeReachesItsTau()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Place place = net.AddPlace(new Point(0, 0));
            Transition timed = net.AddTransition(new Point(50, 0), TransitionOrientation.Vertical);
            net.AddEdge(place, timed, null);
            // A Fix distribution of 2.5 gives the transition a delay of 2.5. At logic time 0 the
            // overload returns nothing enabled and reports waiting, so firing fails and the token
            // stays put.
            timed.Distrib = new Distribution(Distribution.DistributionType.Fix, 2.5);
            place.InitialTokenCount = 1;
            net.ResetNet();

            bool deadlock, waiting;
            Assert.Empty(net.GetEnabledTransitions(false, out deadlock, out waiting));
            Assert.True(waiting);
            Assert.False(net.FireTransition(timed, false));
            Assert.Equal(1, place.TokenCount);

            // The plain call lists the timed transition and leaves the logic time at 2.5 or more,
            // after which the transition fires.
            Assert.Equal(new TransitionNode[] { timed }, net.GetEnabledTransitions());
            Assert.True(net.LogicTime >= 2.5);
            Assert.True(net.FireTransition(timed, false));
            Assert.Equal(0, place.TokenCount);

            // ResetNet sets the logic time back to 0 and leaves the delay at 2.5.
            net.ResetNet();
            Assert.Equal(0, net.LogicTime);
            Assert.Equal(2.5, timed.Tau);
        }

        [Fact]
        public void TransitionOfASubnetFiresThroughItsSubnetAndMovesTheReferencedTokens()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Place shared = net.AddPlace(new Point(0, 0));
            shared.InitialTokenCount = 2;
            PetriNet subnet = net.AddSubnet();
            CoarseTransition coarse = net.AddCoarseTransition(new Point(100, 0), subnet);
            ReferencePlace reference;
            VisualEdge visualEdge;
            // The coarse transition stands for the subnet in the net. The call puts a reference
            // place for the shared place inside the subnet and returns a visual edge in the
            // direction given, with the listed bend point.
            Assert.True(net.CreateReferencePlaceInSubnet(shared, coarse, VisualEdge.VisualEdgeDirection.dirForward,
                new List<Point> { new Point(50, 20) }, out reference, out visualEdge));
            Assert.Equal(VisualEdge.VisualEdgeDirection.dirForward, visualEdge.Direction);

            Transition inner = subnet.AddTransition(new Point(50, 0), TransitionOrientation.Vertical);
            Place done = subnet.AddPlace(new Point(100, 0));
            subnet.AddEdge(reference, inner, null);
            subnet.AddEdge(inner, done, null);
            // ResetNet comes after building, so the shared place starts with its 2 initial tokens.
            net.ResetNet();

            Assert.Same(net, subnet.Parent);
            Assert.Equal(subnet.Name, coarse.Name);
            Assert.Same(shared, reference.ReferenceParent);
            Assert.Same(shared, visualEdge.PlaceEnd);
            // The root net lists the subnet's transition as enabled, but only the subnet can fire
            // it: the root's FireTransition returns false and the subnet's returns true.
            Assert.Equal(new TransitionNode[] { inner }, net.GetEnabledTransitions());

            Assert.False(net.FireTransition(inner, false));
            Assert.True(subnet.FireTransition(inner, false));
            // The reference place shows the shared place's count. One firing leaves both at 1 and
            // puts 1 token into done.
            Assert.Equal(1, shared.TokenCount);
            Assert.Equal(1, reference.TokenCount);
            Assert.Equal(1, done.TokenCount);
        }

        [Fact]
        public void ReferencePlaceNeedsAPlaceAndCoarseTransitionOfTheNet()
        {
            PetriNet net = new PetriNet("n0", "Net");
            PetriNet subnet = net.AddSubnet();
            CoarseTransition coarse = net.AddCoarseTransition(new Point(100, 0), subnet);
            Place elsewhere = subnet.AddPlace(new Point(0, 0));

            PNException.PNInvalidArgumentException error = Assert.Throws<PNException.PNInvalidArgumentException>(
                () => net.CreateReferencePlaceInSubnet(elsewhere, coarse, VisualEdge.VisualEdgeDirection.dirUnknown, null));
            Assert.Equal(54, error.ErrorCode);
            Assert.Equal("The net does not contain the given place or coarse transition.", error.InternalErrorMessage);
        }
    }
}
