/*
 * Tests the coloured net model: declarations of token types and variables, parsing of place and
 * arc inscriptions, guards, binding and firing, and the value ranges of single tokens. DeclaredNet
 * builds the shared declarations, and Place and Arc add inscribed elements to a net. Tests that
 * play the net reset it first, so the current marking matches the initial tokens before bindings
 * are asked for or transitions fired. Expected strings use the inscription form count`value joined
 * by ++.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using PetriNetBase.CPN;
using PetriNetBase.CPN.Binding;
using PetriNetBase.PNException;
using Xunit;

namespace PetriNetBase.Tests
{
    public class ColouredNetTests
    {
        /// <summary>
        /// Colour {red, green, blue} and Number 0..3, their product Pair, x : Colour, n : Number.
        /// </summary>
        internal static PetriNet DeclaredNet()
        {
            PetriNet net = new PetriNet("n0", "Coloured");
            // Colour has three named values 0..2 and Number four plain values 0..3, so Pair has 3
            // × 4 = 12 combinations.
            ColouredSingleTokenType colour = new ColouredSingleTokenType(0, 2) { LongName = "Colour", ShortName = "col" };
            colour[0] = "red";
            colour[1] = "green";
            colour[2] = "blue";
            ColouredSingleTokenType number = new ColouredSingleTokenType(0, 3) { LongName = "Number", ShortName = "num", Color = Color.Blue };
            ColouredDescartesTokenType pair = new ColouredDescartesTokenType() { LongName = "Pair", ShortName = "pair" };
            pair.AddDimension(colour);
            pair.AddDimension(number);
            net.ColouredNetData.AddSingleTokenType(colour);
            net.ColouredNetData.AddSingleTokenType(number);
            net.ColouredNetData.AddComplexTokenType(pair);
            net.ColouredNetData.AddVariable(new Variable("x", colour));
            net.ColouredNetData.AddVariable(new Variable("n", number));
            return net;
        }

        /// <summary>
        /// Looks a type up among the complex types, which list the single types too, so col, num
        /// and pair all resolve.
        /// </summary>
        internal static ColouredDescartesTokenType Type(PetriNet net, string shortName)
        {
            return net.ColouredNetData.GetComplexTokenTypeByShortName(shortName);
        }

        internal static ColouredPlace Place(PetriNet net, int x, string type, string tokens)
        {
            // Places sit on one row at y = 50, with x keeping them apart. The type is set before
            // the inscription, which is parsed against it.
            ColouredPlace place = net.AddColouredPlace(new Point(x, 50));
            place.TokenType = Type(net, type);
            place.InitialTokensString = tokens;
            return place;
        }

        internal static ColouredEdge Arc(PetriNet net, Node source, Node target, string expression)
        {
            // The arc is added with no bend points, and its expression is set only once it exists
            // between its two nodes.
            ColouredEdge arc = (ColouredEdge)net.AddColouredEdge(source, target, null);
            arc.ArcExpression = expression;
            return arc;
        }

        [Fact]
        public void DeclarationsHoldTypesWithNamedValuesProductsAndVariables()
        {
            PetriNet net = DeclaredNet();
            ColouredNetData data = net.ColouredNetData;

            // ColouredTokenTypes lists only the single types, while ComplexTokenTypes holds them
            // as well as the product.
            Assert.Equal(new[] { "Colour", "Number" }, net.ColouredTokenTypes.Select(t => t.LongName));
            Assert.Equal(new[] { "col", "num", "pair" }, data.ComplexTokenTypes.Select(t => t.ShortName));
            Assert.Equal("green", data.GetSingleTokenTypeByShortName("col")[1]);
            // Index 3 is past blue and is expected to wrap around to red, value 0.
            Assert.Equal("red", data.GetSingleTokenTypeByShortName("col")[3]);
            Assert.Equal(12, Type(net, "pair").GetFullDomain().Count());
            Assert.Equal(new[] { "x", "n" }, net.Variables.Select(v => v.Name));

            // A variable name or a type short name already in use is refused with false, and a
            // product with no dimensions throws.
            Assert.False(data.AddVariable(new Variable("x", data.GetSingleTokenTypeByShortName("num"))));
            Assert.False(data.AddSingleTokenType(new ColouredSingleTokenType(0, 1) { LongName = "Other", ShortName = "col" }));
            Assert.Throws<PNInvalidArgumentException>(() => data.AddComplexTokenType(new ColouredDescartesTokenType() { LongName = "Empty", ShortName = "e" }));

            ColouredPlace place = Place(net, 0, "pair", "1`[red,1]");
            // Removing Colour also removes what depends on it: the Pair product, the variable x
            // and the place's token type.
            data.RemoveSingleTokenType(data.GetSingleTokenTypeByShortName("col"));
            Assert.Equal(new[] { "num" }, data.ComplexTokenTypes.Select(t => t.ShortName));
            Assert.Equal(new[] { "n" }, net.Variables.Select(v => v.Name));
            Assert.Null(place.TokenType);
        }

        [Fact]
        public void InitialTokensAreParsedFromTheInscriptionAndWrittenBack()
        {
            PetriNet net = DeclaredNet();
            ColouredPlace place = Place(net, 0, "col", "2`red++1`blue");

            // 2`red++1`blue holds 2 + 1 = 3 tokens and is written back in the same form.
            Assert.Equal(3, place.InitialTokens.ElementCount);
            Assert.Equal("2`red++1`blue", Parser.TokensToString(place.InitialTokens));

            // The inscription all expands to one token of each value of the place's type.
            place.InitialTokensString = "all";
            Assert.Equal("1`red++1`green++1`blue", Parser.TokensToString(place.InitialTokens));

            ColouredPlace pairs = Place(net, 50, "pair", "3`[blue,2]");
            Assert.Equal("3`[blue,2]", Parser.TokensToString(pairs.InitialTokens));
            // A one-component tuple on a two-dimension type is a syntax error; tokens on a place
            // with no type are an invalid argument.
            Assert.Throws<PNSyntaxErrorException>(() => pairs.InitialTokensString = "1`[blue]");
            Assert.Throws<PNInvalidArgumentException>(() => net.AddColouredPlace(new Point(0, 0)).InitialTokensString = "1`red");
        }

        [Fact]
        public void TokenGameBindsOnlyWhatTheGuardAllowsAndMovesTheBoundTokens()
        {
            PetriNet net = DeclaredNet();
            ColouredPlace colours = Place(net, 0, "col", "2`red++1`blue");
            ColouredPlace shifted = Place(net, 100, "col", "");
            ColouredTransition transition = net.AddColouredTransition(new Point(50, 50), TransitionOrientation.Vertical);
            // The guard x<2 accepts red (0) but not blue (2), so red is the only binding.
            transition.Guard = "x<2";
            Arc(net, colours, transition, "x");
            Arc(net, transition, shifted, "succ x");
            net.ResetNet();

            List<GlobalBinding> bindings = transition.GetPossibleBindings(false);
            Assert.Equal(new[] { "x=red" }, bindings.Select(b => b.ToString()));
            Assert.Equal(new TransitionNode[] { transition }, net.GetEnabledTransitions());

            // Each firing takes one red and puts its successor, green, on the target. After two
            // firings the blue that is left fails the guard, so nothing is enabled.
            Assert.True(net.FireTransition(transition, false));
            Assert.Equal("1`red++1`blue", Parser.TokensToString(colours.Tokens));
            Assert.Equal("1`green", Parser.TokensToString(shifted.Tokens));
            Assert.True(net.FireTransition(transition, false));
            Assert.Equal("1`blue", Parser.TokensToString(colours.Tokens));
            Assert.Equal("2`green", Parser.TokensToString(shifted.Tokens));
            Assert.Empty(net.GetEnabledTransitions());

            // Reset restores the initial marking and empties the target, which enables the
            // transition again.
            net.ResetNet();
            Assert.Equal("2`red++1`blue", Parser.TokensToString(colours.Tokens));
            Assert.Equal(0, shifted.Tokens.ElementCount);
            Assert.Single(net.GetEnabledTransitions());
        }

        [Fact]
        public void GuardSeesTheVariableUnderASuccessorAndRecoversFromAnError()
        {
            PetriNet net = DeclaredNet();
            ColouredPlace source = Place(net, 0, "col", "1`green");
            ColouredTransition transition = net.AddColouredTransition(new Point(50, 50), TransitionOrientation.Vertical);
            // The token green (1) must match succ x, so x is bound to red (0) and the guard x=0
            // holds.
            transition.Guard = "x=0";
            Arc(net, source, transition, "succ x");
            net.ResetNet();
            Assert.Equal(new TransitionNode[] { transition }, net.GetEnabledTransitions());

            // A guard that is not a condition throws and marks the transition with an error. A
            // valid guard clears the mark, but x=2 cannot hold when x=0.
            Assert.Throws<PNInvalidArgumentException>(() => transition.Guard = "x");
            Assert.True(transition.HasError);
            transition.Guard = "x=2";
            Assert.False(transition.HasError);
            Assert.Empty(net.GetEnabledTransitions());
        }

        [Fact]
        public void TokenValuesStayWithinTheirRange()
        {
            PetriNet net = DeclaredNet();
            ColouredSingleTokenType colour = net.ColouredNetData.GetSingleTokenTypeByShortName("col");
            ColouredSingleTokenType number = net.ColouredNetData.GetSingleTokenTypeByShortName("num");
            // A plain number and a value name both map to their value, while purple is not a
            // Colour value and throws.
            Assert.Equal(2, number.GetValueOfValueString("2"));
            Assert.Equal(2, colour.GetValueOfValueString("blue"));
            Assert.Throws<PNInvalidArgumentException>(() => Place(net, 0, "col", "1`purple"));
            Assert.Equal("ConstantValue (3)", new ConstantValue(3).ToString());
            // A token made without a value is expected to take the value 3 at least once in 200
            // tries.
            Assert.Contains(3, Enumerable.Range(0, 200).Select(i => new ColouredSingleToken(number).Value));

            ColouredSingleToken disposed = new ColouredSingleToken(number, 1);
            // Disposing a token twice must not throw.
            disposed.Dispose();
            disposed.Dispose();
            // GetInstance hands out a new object on each call, equal to a token built with the
            // same value. The value 5 is past Number's 0..3 and is expected to come back as 5 − 4
            // = 1.
            ColouredSingleToken first = ColouredSingleToken.GetInstance(number, 5);
            ColouredSingleToken second = ColouredSingleToken.GetInstance(number, 5);
            Assert.NotSame(first, second);
            Assert.Equal(new ColouredSingleToken(number, 5), first);
            Assert.Equal(1, first.Value);
        }

        [Fact]
        public void ProductArcExpressionsBindEachComponent()
        {
            PetriNet net = DeclaredNet();
            ColouredPlace source = Place(net, 0, "pair", "1`[red,1]++1`[blue,3]");
            ColouredPlace target = Place(net, 100, "pair", "");
            ColouredTransition transition = net.AddColouredTransition(new Point(50, 50), TransitionOrientation.Vertical);
            // The guard n>2 rejects [red,1] and accepts [blue,3], giving x=blue, n=3.
            transition.Guard = "n>2";
            Arc(net, source, transition, "[x,n]");
            // succ wraps at the end of each range: succ blue is red and succ 3 is 0, so the target
            // gets 2`[red,0] plus 1`[green,0].
            Arc(net, transition, target, "2`[succ x,succ n]++1`[green,0]");
            net.ResetNet();

            Assert.Equal(new[] { "x=blue, n=3" }, transition.GetPossibleBindings(false).Select(b => b.ToString()));
            net.FireTransition(transition, false);
            Assert.Equal("1`[red,1]", Parser.TokensToString(source.Tokens));
            Assert.Equal("2`[red,0]++1`[green,0]", Parser.TokensToString(target.Tokens));
        }

        [Fact]
        public void ArcExpressionsNeedAsManyTokensAsTheyName()
        {
            PetriNet net = DeclaredNet();
            ColouredPlace source = Place(net, 0, "col", "1`red++1`blue");
            ColouredPlace target = Place(net, 100, "col", "");
            ColouredTransition transition = net.AddColouredTransition(new Point(50, 50), TransitionOrientation.Vertical);
            // 2`x needs two tokens of one value. One red and one blue cannot bind x, so nothing is
            // enabled.
            ColouredEdge input = Arc(net, source, transition, "2`x");
            Arc(net, transition, target, "x");
            net.ResetNet();
            Assert.Empty(net.GetEnabledTransitions());

            // With 2`blue both tokens are taken, and the output x puts a single blue on the
            // target. The input arc is expected to report two presence constraints.
            source.InitialTokensString = "2`blue";
            net.ResetNet();
            net.FireTransition(transition, false);
            Assert.Equal(0, source.Tokens.ElementCount);
            Assert.Equal("1`blue", Parser.TokensToString(target.Tokens));
            Assert.Equal(2, input.GetPresenceConstraints().Count);
        }

        [Fact]
        public void WrongArcExpressionsAreSyntaxErrors()
        {
            PetriNet net = DeclaredNet();
            ColouredPlace colours = Place(net, 0, "col", "");
            ColouredTransition transition = net.AddColouredTransition(new Point(50, 50), TransitionOrientation.Vertical);
            ColouredEdge arc = Arc(net, colours, transition, "x");

            // Each of these fails on the Colour place: an open bracket, a non-numeric count, a
            // tuple, the variable n of type Number, the unknown z, succ of an unknown name, and a
            // value that Colour lacks.
            foreach (string wrong in new[] { "[x", "q`x", "[x,n]", "n", "z", "succ z", "purple" })
            {
                PNSyntaxErrorException error = Assert.Throws<PNSyntaxErrorException>(() => arc.ArcExpression = wrong);
                Assert.Equal((int)PNSyntaxErrorException.Reasons.ArcInscriptionSyntaxError, error.ErrorCode);
            }
            // Failed assignments leave the previous expression in place.
            Assert.Equal("x", arc.ArcExpression);
            // A term without a count is accepted, giving two values for the two terms.
            arc.ArcExpression = "1`green++blue";
            Assert.Equal(2, arc.ArcExpressionValues.Count);
        }
    }
}
