/*
 * Tests coloured places, transitions and arcs as whole elements: writing them to PNML and reading
 * them back, drawing them in design and token game modes, and cloning them. Every test starts from
 * PlayableNet, whose single transition can fire by binding x=red, n=1.
 */
using System.Drawing;
using System.Linq;
using System.Xml;
using PetriNetBase.CPN;
using PetriNetBase.CPN.Binding;
using Xunit;
using static PetriNetBase.Tests.ColouredNetTests;
using static PetriNetBase.Tests.DrawingTests;

namespace PetriNetBase.Tests
{
    public class ColouredElementTests
    {
        /// <summary>
        /// Builds a net whose source holds 2`[red,1]++1`[blue,0]. The guard n=1 lets only [red,1]
        /// bind, so firing puts red's successor, green, on the target.
        /// </summary>
        private static PetriNet PlayableNet(out ColouredPlace source, out ColouredTransition transition, out ColouredEdge arc)
        {
            PetriNet net = DeclaredNet();
            source = Place(net, 40, "pair", "2`[red,1]++1`[blue,0]");
            ColouredPlace target = Place(net, 160, "col", "");
            transition = net.AddColouredTransition(new Point(100, 50), TransitionOrientation.Horizontal);
            transition.Guard = "n=1";
            arc = Arc(net, source, transition, "[x,n]");
            Arc(net, transition, target, "succ x");
            return net;
        }

        [Fact]
        public void ColouredNetIsWrittenToPnmlAndReadBack()
        {
            ColouredPlace source;
            ColouredTransition transition;
            ColouredEdge arc;
            PetriNet net = PlayableNet(out source, out transition, out arc);
            // An exponential distribution is set so that its type can be checked after the round
            // trip.
            transition.Distrib = new Distribution(Distribution.DistributionType.Exponential, 3);

            // PnmlTests.Write gives the whole document, and the test works on its net element.
            XmlElement root = PnmlTests.Write(net).DocumentElement["net"];
            Assert.Equal("[x,n]", root.SelectSingleNode("arc/hlinscription/text").InnerText);

            PetriNet loaded = new PetriNet("n0", "Coloured");
            // Declarations are read before any element, because the places, transition and arcs
            // built below use their token types and variables.
            loaded.ColouredNetData = new ColouredNetData(loaded, root["declaration"]);
            Assert.Equal(new[] { "col", "num", "pair" }, loaded.ColouredNetData.ComplexTokenTypes.Select(t => t.ShortName));
            Assert.Equal("blue", loaded.ColouredNetData.GetSingleTokenTypeByShortName("col")[2]);
            // Colours are compared by ARGB value, because Color equality also compares how a
            // colour was made, so Color.Blue differs from an equal colour built from numbers.
            Assert.Equal(Color.Blue.ToArgb(), loaded.ColouredNetData.GetSingleTokenTypeByShortName("num").Color.ToArgb());
            Assert.Equal(new[] { "x", "n" }, loaded.Variables.Select(v => v.Name));

            XmlNodeList places = root.SelectNodes("place");
            // Nodes are added before the arcs; the arcs are read last, once the places and
            // transition they join are already in the net.
            ColouredPlace sourceRead = new ColouredPlace(loaded, places[0]);
            ColouredPlace targetRead = new ColouredPlace(loaded, places[1]);
            ColouredTransition transitionRead = new ColouredTransition(loaded, root.SelectSingleNode("transition"));
            loaded.AddColouredPlace(sourceRead);
            loaded.AddColouredPlace(targetRead);
            loaded.AddColouredTransition(transitionRead);
            XmlNodeList arcs = root.SelectNodes("arc");
            loaded.AddEdge(new ColouredEdge(loaded, arcs[0], null));
            ColouredEdge outputRead = new ColouredEdge(loaded, arcs[1], null);
            loaded.AddEdge(outputRead);

            Assert.Equal("pair", sourceRead.TokenType.ShortName);
            Assert.Equal("2`[red,1]++1`[blue,0]", sourceRead.InitialTokensString);
            Assert.Equal("n=1", transitionRead.Guard);
            Assert.Equal(TransitionOrientation.Horizontal, transitionRead.Orientation);
            Assert.Equal(Distribution.DistributionType.Exponential, transitionRead.Distrib.Type);
            Assert.Equal("succ x", outputRead.ArcExpression);
            Assert.Same(targetRead, outputRead.Target);

            // The test sets priority 100 on the read transition before resetting and firing it.
            transitionRead.Priority = 100;
            loaded.ResetNet();
            loaded.FireTransition(transitionRead, false);
            // Firing the read net must give the same result as the original would: one green on
            // the target.
            Assert.Equal("1`green", Parser.TokensToString(targetRead.Tokens));
        }

        [Fact]
        public void ColouredNetIsDrawnInBothModes()
        {
            ColouredPlace source;
            ColouredTransition transition;
            ColouredEdge arc;
            PetriNet net = PlayableNet(out source, out transition, out arc);
            // Purple token pixels are counted, and one token is removed from the current marking
            // after reset.
            source.TokenType.Color = Color.Purple;
            net.ResetNet();
            source.RemoveToken(source.Tokens.First().Key);
            Rectangle placeArea = new Rectangle(30, 40, 20, 20);
            Rectangle transitionArea = new Rectangle(85, 40, 30, 20);

            // Design mode is expected to draw the initial tokens and the token game the current
            // ones, so design mode shows more purple.
            int initialTokens = CountPixels(net, AppMode.DesignMode, placeArea, Color.Purple);
            int currentTokens = CountPixels(net, AppMode.TokenGameSimulationMode, placeArea, Color.Purple);
            Assert.True(currentTokens > 0 && initialTokens > currentTokens);
            // Red on the transition is expected only in the token game, not in design mode.
            Assert.Equal(0, CountPixels(net, AppMode.DesignMode, transitionArea, Color.Red));
            Assert.True(CountPixels(net, AppMode.TokenGameSimulationMode, transitionArea, Color.Red) > 20);

            // Both arc inscriptions must appear among the drawn SVG texts.
            string[] texts = DrawSvgTexts(net);
            Assert.Contains("[x,n]", texts);
            Assert.Contains("succ x", texts);
        }

        [Fact]
        public void EachColouredElementKindCopiesItself()
        {
            ColouredPlace source;
            ColouredTransition transition;
            ColouredEdge arc;
            PetriNet net = PlayableNet(out source, out transition, out arc);
            transition.Distrib = new Distribution(Distribution.DistributionType.Fix, 4);

            // The copied place shares the token type object, but its initial tokens are separate:
            // removing one from the copy leaves the source's three.
            ColouredPlace placeCopy = (ColouredPlace)source.Clone(net);
            Assert.Equal(source.Coordinate, placeCopy.Coordinate);
            Assert.Same(source.TokenType, placeCopy.TokenType);
            Assert.True(source.InitialTokens.Equals(placeCopy.InitialTokens));
            placeCopy.RemoveInitialToken(placeCopy.InitialTokens.First().Key);
            Assert.Equal(3, source.InitialTokens.ElementCount);

            ColouredTransition transitionCopy = (ColouredTransition)transition.Clone(net);
            Assert.Equal("n=1", transitionCopy.Guard);
            Assert.Equal(TransitionOrientation.Horizontal, transitionCopy.Orientation);
            // The test expects priority -1 on the copy, while the copy's distribution keeps its
            // parameter 4.
            Assert.Equal(-1, transitionCopy.Priority);
            Assert.Equal(4, transitionCopy.Distrib.GetParam(1));

            ColouredEdge arcCopy = (ColouredEdge)arc.Clone(net);
            Assert.Equal("[x,n]", arcCopy.ArcExpression);
            // Both ends are set on the copied arc before its values are read. The copy's single
            // value must be a different object from the original's.
            arcCopy.Source = placeCopy;
            arcCopy.Target = transitionCopy;
            Assert.Single(arcCopy.ArcExpressionValues);
            Assert.NotSame(arc.ArcExpressionValues[0], arcCopy.ArcExpressionValues[0]);
        }

        [Fact]
        public void ClonedColouredNetPlaysApartFromTheOriginal()
        {
            ColouredPlace source;
            ColouredTransition transition;
            ColouredEdge arc;
            PetriNet net = PlayableNet(out source, out transition, out arc);
            net.ResetNet();

            // Firing in the copy takes one [red,1] from the copy's source, while the original
            // source keeps both.
            PetriNet copy = (PetriNet)net.Clone();
            Assert.True(copy.FireTransition(copy.GetColouredTransitions().Single(), false));
            Assert.Equal("1`[red,1]++1`[blue,0]", Parser.TokensToString(copy.GetColouredPlaces()[0].Tokens));
            Assert.Equal("2`[red,1]++1`[blue,0]", Parser.TokensToString(source.Tokens));
        }
    }
}
