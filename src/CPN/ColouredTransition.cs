/*
 * Models a transition of a coloured Petri net: it parses its guard and arc inscriptions, searches
 * for variable bindings under which it can fire, and moves tokens when it fires. ReParseAll, run
 * by Reset, fills presenceByValue, which maps each arc value to the input places it is taken from,
 * or to null for values found only on output arcs. CreatePossibleBindingGenerator turns that map
 * into one token domain per single value. GetPossibleBindings walks those domains depth first,
 * pruning with the guard, and Fire hands a random result to FireWithBinding. A distribution makes
 * the transition timed with priority -1, while a positive priority removes the distribution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Xml.XPath;

using PetriNetBase.CPN.Binding;
using PetriNetBase.PNException;
using System.Runtime.CompilerServices;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// Bindings are tried through shared state: SetBindendTokensToVariables and FireWithBinding put
    /// tokens into the values, and lock checks and firing then read each arc value's Token.
    /// </summary>
    [Serializable]
    public class ColouredTransition : TransitionNode
    {
        #region Definovani novych promennych

        /// <summary>
        /// Parsed form of Guard; it is replaced only when a parse succeeds, and GetPossibleBindings
        /// evaluates it for every candidate.
        /// </summary>
        Constraint guardConstraint;
        private const bool enabledToCheckFireability=true;
        private Distribution distribution;
        /// <summary>
        /// Absolute logic time at which a timed transition becomes fireable; int.MaxValue marks
        /// that no time is set, which IsTauSet and DeleteTau rely on.
        /// </summary>
        private double tau = int.MaxValue;
        /// <summary>
        /// Shared by every instance; Fire uses it to pick among several possible bindings.
        /// </summary>
        static private Random random = new Random();

        /// <summary>
        /// Enumerates assignments of tokens to single values. values and domains are parallel
        /// lists, and currentBind holds an index into each domain, or -1 for an unbound value.
        /// Bound entries always form a prefix, so [1,-1] is a partial binding the caller can test
        /// before extending it. With domain sizes 2 and 3, NextBinding visits [-1,-1], [0,-1],
        /// [0,0], [0,1], [0,2], [1,-1], [1,0], [1,1], [1,2] and then returns false.
        /// </summary>
        public class PossibleBindingGenerator
        {
            private List<SingleValue> values = new List<SingleValue>();
            private List<List<ColouredSingleToken>> domains = new List<List<ColouredSingleToken>>();
            /// <summary>
            /// Set when some domain is empty, which leaves no binding at all; NextBinding then
            /// returns false at once.
            /// </summary>
            private bool impossible = false;

            /// <summary>
            /// Null until the first NextBinding call; once it is set, no more domains may be added.
            /// </summary>
            int[] currentBind = null;

            public IList<SingleValue> Values
            {
                get
                {
                    return values;
                }
            }

            private class SingleTokenEqualityCheck : IEqualityComparer<ColouredSingleToken>
            {
                public bool Equals(ColouredSingleToken x, ColouredSingleToken y)
                {
                    return x.Equals(y);
                }

                public int GetHashCode(ColouredSingleToken obj)
                {
                    return obj.GetHashCode();
                }
            }


            /// <summary>
            /// A value added a second time, for example a variable on two input arcs, keeps only
            /// the tokens found in both domains. Domains {1,2,3} and {2,3,4} leave {2,3}, while {5}
            /// leaves nothing and makes the generator impossible. Adding after enumeration has
            /// started throws InvalidOperationException.
            /// </summary>
            public void AddValueDomain(SingleValue value, List<ColouredSingleToken> domain)
            {
                if (currentBind != null)
                {
                    throw new InvalidOperationException();
                }
                if (values.Contains(value))
                {
                    int index = values.IndexOf(value);
                    domains[index] = domains[index].Intersect(domain, new SingleTokenEqualityCheck()).ToList();
                    if (domains[index].Count == 0)
                    {
                        impossible = true;
                        return;
                    }
                }
                else
                {
                    values.Add(value);
                    domains.Add(domain);
                    if (domain.Count == 0)
                    {
                        impossible = true;
                    }
                }
            }

            /// <summary>
            /// Projects each tuple token onto one component and keeps duplicates: for tuples (1,7)
            /// and (2,7) with index 1, the domain is [7,7].
            /// </summary>
            public void AddValueDomain(SingleValue value, List<ColouredDescartesToken> domain, int index)
            {
                List<ColouredSingleToken> singleTokens= new List<ColouredSingleToken>();
                foreach (var item in domain)
                {
                    singleTokens.Add(item[index]);
                }
                AddValueDomain(value, singleTokens);
            }

            /// <summary>
            /// The value must be present, because IndexOf otherwise gives -1 and RemoveAt throws.
            /// Enumeration restarts from scratch, and the impossible flag is recomputed from the
            /// remaining domains.
            /// </summary>
            public void RemoveValueFromPBG(SingleValue value)
            {
                
                int index = values.IndexOf(value);
                values.RemoveAt(index);
                domains.RemoveAt(index);
                currentBind = null;
                impossible = domains.Count(x => x.Count == 0) > 0;
            }

            /// <summary>
            /// The first call starts from the all-unbound state and returns true with nothing
            /// bound. Later calls bind the first unbound value to its first token, going one level
            /// deeper. Only when every value is bound do they move on through Step. With no values
            /// at all, the first call returns true and the next one returns false.
            /// </summary>
            public bool NextBinding()
            {
                if (impossible)
                {
                    return false;
                }
                if (currentBind == null)
                {
                    currentBind = new int[domains.Count];
                    for (int i = 0; i < currentBind.Length; i++)
                    {
                        currentBind[i] = -1;
                    }
                    return true;
                }
                else
                {
                    int i = 0;
                    for (i = 0; i < values.Count; i++)
                    {
                        if (currentBind[i] == -1)
                        {
                            currentBind[i] = 0;
                            return true;
                        }
                    }
                    return Step(values.Count - 1);
                   
                }
            }

            /// <summary>
            /// Advances the value at idx like a digit of a counter. Past the end of its domain it
            /// becomes unbound again and the carry moves to idx - 1. A carry past index 0 returns
            /// false and ends the enumeration.
            /// </summary>
            private bool Step(int idx)
            {
                    if (idx < 0)
                    {
                        return false;
                    }
                    currentBind[idx]++;
                    if (currentBind[idx] > domains[idx].Count - 1)
                    {
                        currentBind[idx] = -1;
                        return Step(idx - 1);
                    }
                    return true;
            }

            /// <summary>
            /// Looks the value up by reference, whereas AddValueDomain uses the list's Contains.
            /// Null means the value is not in the generator or is still unbound.
            /// </summary>
            public ColouredSingleToken GetBindedToken(SingleValue value)
            {
                if (currentBind == null)
                {
                    throw new InvalidOperationException();
                }

                int idx = values.FindIndex(delegate(SingleValue x) { return object.ReferenceEquals(x, value); });
                if (idx == -1)
                {
                    return null;
                }
                else
                {
                    if (currentBind[idx] == -1)
                    {
                        return null;
                    }
                    else
                    {
                        return domains[idx][currentBind[idx]];
                    }
                }
            }

            /// <summary>
            /// Unbound values get a null Token, so a partial binding leaves the deeper values empty
            /// instead of holding tokens from an earlier candidate.
            /// </summary>
            public void SetBindendTokensToVariables()
            {
                if (currentBind == null)
                {
                    throw new InvalidOperationException();
                }

                for (int i = 0; i < values.Count; i++)
                {
                    SingleValue curValue = values[i];
                    if (currentBind[i] == -1)
                    {
                        curValue.Token = null;
                    }
                    else
                    {
                        curValue.Token = domains[i][currentBind[i]];
                    }
                }
            }

            public bool IsFullyDefined
            {
                get
                {
                    foreach (int val in currentBind)
                    {
                        if (val == -1) return false;
                    }
                    return true;
                }
            }

            /// <summary>
            /// Call only when IsFullyDefined holds, because every non-constant value's index is
            /// used directly. Constants are left out of the result.
            /// </summary>
            public GlobalBinding CreateGlobalBindingFromCurrent()
            {
                GlobalBinding b = new GlobalBinding();
                for (int i = 0; i < values.Count; i++)
                {
                    if (!values[i].IsConstant)
                    {
                        b.AddValueTokenPair(new ValueTokenPair(values[i], domains[i][currentBind[i]]));
                    }
                }
                return b;
            }

            /// <summary>
            /// Skips every completion of the current partial binding by stepping its deepest bound
            /// value, so [0,-1] becomes [1,-1], and returns false when that step carries past the
            /// first value. With nothing bound, Step(0) binds the first value to its first token.
            /// </summary>
            public bool ThisBindingIsImpossiblePleaseStepToTheNextBlock()
            {
                for (int i = currentBind.Length-1; i>= 0; i--)
                {
                    if (currentBind[i] != -1)
                    {
                        return Step(i);
                    }
                }
                return Step(0);
            }

            /// <summary>
            /// Binds all trailing unbound values to their first tokens at once. Because bound
            /// values form a prefix, a partial binding jumps straight to its first full completion,
            /// so [1,-1,-1] becomes [1,0,0]. With nothing unbound it falls back to NextBinding.
            /// </summary>
            public bool NextConcreteBinding()
            {
                bool modified = false;
                for (int i = currentBind.Length - 1; i >= 0; i--)
                {
                    if (currentBind[i] == -1)
                    {
                        currentBind[i] = 0;
                        modified = true;
                    }
                    else
                    {
                        break;
                    }
                }
                if (modified)
                {
                    return true;
                }
                else
                {
                    return NextBinding();
                }
            }
        }

        #endregion Definovani novych promennych

        #region Praca s vlastnostmi

        [Browsable(false)]
        public Constraint GuardConstraint
        {
            get
            {
                return guardConstraint;
            }
        }

        /// <summary>
        /// Each input arc value maps to the places it is taken from, several when it is on several
        /// input arcs. Values found only on output arcs map to null. It is filled only by
        /// ParsePresenceConstraints, which runs from ReParseAll during Reset.
        /// </summary>
        Dictionary<MultiValue, List<ColouredPlace>> presenceByValue = new Dictionary<MultiValue, List<ColouredPlace>>();

        /// <summary>
        /// Edges that are not ColouredEdge are skipped. Input arcs are read first, so a value on
        /// both kinds of arc keeps its place list instead of the null entry for output values.
        /// </summary>
        void ParsePresenceConstraints(Parser parser)
        {
            List<PresenceConstraint> presenceConstraints = new List<PresenceConstraint>();
            presenceByValue.Clear();
            foreach (Edge e in this.InputEdges)
            {

                ColouredEdge ce = e as ColouredEdge;
                if (ce != null)
                {
                    foreach (PresenceConstraint pc in ce.GetPresenceConstraints())
                    {
                        if (!presenceByValue.ContainsKey(pc.Value))
                        {
                            presenceByValue.Add(pc.Value, new List<ColouredPlace>());
                        }
                        presenceByValue[pc.Value].Add(pc.Place);
                    }
                }
            }
            foreach (Edge e in this.OutputEdges)
            {
                ColouredEdge ce = e as ColouredEdge;
                if (ce != null)
                {
                    foreach(MultiValue mv in ce.ArcExpressionValues)
                    {
                        if(!presenceByValue.ContainsKey(mv))
                        {
                            presenceByValue.Add(mv, null);
                        }
                    }
                }

            }
        }

        [Browsable(false)]
        public Dictionary<MultiValue, List<ColouredPlace>>.KeyCollection ConnectedMultiValues
        {
            get
            {
                return presenceByValue.Keys;
            }
        }

        /// <summary>
        /// Builds a fresh parser over the net's current variables.
        /// </summary>
        void ParseGuard()
        {
            ParseGuard(new Parser(this.ContainingNet.ColouredNetData.Variables));
        }

        void ParseGuard(Parser parser)
        {
            guardConstraint = parser.ParseGuardExpression(this.Guard);
        }

        [Browsable(false)]
        public bool HasError
        {
            get
            {
                return hasError;
            }
           
        }
        bool bindingDirty=true;
        bool hasError;

        /// <summary>
        /// Rebuilds the presence map and the guard with one parser. A guard that fails to parse
        /// sets HasError and surfaces as PNResetException naming the transition and its guard text;
        /// bindingDirty then stays true.
        /// </summary>
        void ReParseAll()
        {
            Parser parser = new Parser(this.ContainingNet.ColouredNetData.Variables);
            ParsePresenceConstraints(parser);
            try
            {
                ParseGuard(parser);
                hasError = false;
            }
            catch (Exception)
            {
                hasError = true;
                throw new PNResetException { ErrorMessage = String.Format("Unable to parse guard expression of {0}: {1}.", this.Name, this.Guard) };
               
            }
            bindingDirty = false;
        }

        #endregion Praca s vlastnostmi

        #region Vyhlasovani vsech  moznych bindingu 

        /// <summary>
        /// Tries to lock each input value's current token in every place it comes from and stops at
        /// the first failure. The locks of earlier values are still held while later ones are
        /// tried. The domains are built per component and can combine parts of different tokens,
        /// while this check works on the whole tuple token of each value.
        /// </summary>
        internal bool IsCurrentBindingLockable()
        {
            bool ret = true;
            HashSet<ColouredPlace> toRelease = new HashSet<ColouredPlace>();
            foreach (var item in this.presenceByValue)
            {
                MultiValue mv = item.Key;
                List<ColouredPlace> pl = item.Value;
                if (pl != null)
                {
                    foreach(var place in pl)
                    {
                        ret &= place.LockToken(mv.Token);
                        toRelease.Add(place);
                        if(!ret)
                        {
                            break;
                        }
                    }
                    
                }
                if (!ret)
                {
                    break;
                }
            }

            // Runs even after a failure, because places locked before it still hold locks; the
            // check leaves no locks behind.
            foreach (var place in toRelease)
            {
                place.ClearTokenLocks();
            }
            return ret;
        }

        /// <summary>
        /// Adds one domain for each component of every arc value. For an output-only value, a
        /// component that already has a token gets just that token, an unbound Variable gets every
        /// token of its type, and an OperationResult gets no domain. For an input value, the tokens
        /// present in all of its places are intersected and projected onto the component.
        /// </summary>
        public PossibleBindingGenerator CreatePossibleBindingGenerator()
        {
            PossibleBindingGenerator pbg = new PossibleBindingGenerator();

            foreach (MultiValue mv in this.presenceByValue.Keys)
            {
                    for (int dimension = 0; dimension < mv.TokenType.Dimension; dimension++)
                    {
                        SingleValue dimvar = mv[dimension];

                        if (this.presenceByValue[mv] == null)
                        {
                            if (dimvar.Token != null)
                            {
                                List<ColouredSingleToken> oneValue = new List<ColouredSingleToken>();
                                oneValue.Add(dimvar.Token);
                                pbg.AddValueDomain(dimvar, oneValue);
                            }
                            else if (dimvar is Variable)
                            {
                                Variable v = dimvar as Variable;
                                pbg.AddValueDomain(dimvar, GetFullDomain(v.Type));
                            
                            }
                            else if(dimvar is OperationResult)
                            {
                            }
                            else{
                                throw new NotImplementedException("Not implemented case in ColouredTransition.GetPossibleBindings.");
                            }
                        }
                        else
                        {
                            // The first place's tokens are copied before intersecting, so the
                            // place's own multiset stays unchanged.
                            MultiSet<ColouredDescartesToken> tokens = this.presenceByValue[mv].First().Tokens.MakeCopy();
                            for (int i = 1; i < this.presenceByValue[mv].Count; i++)
                            {   
                                tokens.Intersect(this.presenceByValue[mv][i].Tokens);   
                            }
                            pbg.AddValueDomain(dimvar, tokens.ElementsWithoutMultiplicity, dimension);
                        }
                    }
            }

            return pbg;
        }

        /// <summary>
        /// guardConstraint must already be parsed. A partial binding that the guard already finds
        /// impossible has all its completions skipped, and any other partial binding jumps to its
        /// first completion. With stopOnFirst, the first kept binding is returned at once.
        /// Afterwards the values hold the tokens of the last state tried.
        /// </summary>
        public List<GlobalBinding> GetPossibleBindings(bool stopOnFirst)
        {
            this.ContainingNet.ColouredNetData.ResetAllVariables();


            PossibleBindingGenerator pbg = CreatePossibleBindingGenerator();

            List<GlobalBinding> possibleBindings = new List<GlobalBinding>();

            if (pbg.NextBinding())
            {
                while (true)
                {
                    pbg.SetBindendTokensToVariables();

                    // A full binding is recorded only if the guard is satisfied and its tokens can
                    // be locked in the input places.
                    if (pbg.IsFullyDefined)
                    {
                        if (this.guardConstraint.Eval() == Constraint.ConstraintSatisfaction.Satisfied)
                        {
                            if (IsCurrentBindingLockable())
                            {
                                possibleBindings.Add(pbg.CreateGlobalBindingFromCurrent());
                                if (stopOnFirst)
                                {
                                    return possibleBindings;
                                }
                            }

                        }
                    }
                    else
                    {
                        if (this.guardConstraint.Eval() == Constraint.ConstraintSatisfaction.Impossible)
                        {
                            // The generator has already moved, so the loop continues without
                            // NextBinding, which would step once more and skip a state.
                            if (pbg.ThisBindingIsImpossiblePleaseStepToTheNextBlock())
                            {
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            if (pbg.NextConcreteBinding())
                            {
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    // Reached after a full binding; moves to the next token of the deepest value,
                    // or carries back to a partial binding.
                    if (!pbg.NextBinding())
                    {
                        break;
                    }
                }
            }

            return possibleBindings;
        }

        /// <summary>
        /// Does the same trial locking as IsCurrentBindingLockable for tokens the caller has
        /// already put into the values, and leaves no locks behind.
        /// </summary>
        public bool CheckCurrentBinding()
        {
            bool ret = true;
            HashSet<ColouredPlace> toRelease = new HashSet<ColouredPlace>();
            foreach (var item in this.presenceByValue)
            {
                MultiValue mv = item.Key;
                List<ColouredPlace> pl = item.Value;
                if (pl != null)
                {
                    foreach(var place in pl)
                    {
                        ret &= place.LockToken(mv.Token);
                        toRelease.Add(place);
                        if(!ret)
                        {
                            break;
                        }
                    }
                    
                }
                if (!ret)
                {
                    break;
                }
            }

            foreach (var place in toRelease)
            {
                place.ClearTokenLocks();
            }
            return ret;
        }

        #endregion Vyhlasovani vsech  moznych bindingu 

        
        /// <summary>
        /// Lists every token of the type from MinValue to MaxValue inclusive, so 1 to 3 gives three
        /// tokens. A MinValue above MaxValue gives an empty list, which makes the generator
        /// impossible.
        /// </summary>
        private List<ColouredSingleToken> GetFullDomain(ColouredSingleTokenType colouredTokenType)
        {
            var ret = new List<ColouredSingleToken>();

            for (int tokenValue = colouredTokenType.MinValue; tokenValue <= colouredTokenType.MaxValue; tokenValue++)
            {
                ret.Add(new ColouredSingleToken(colouredTokenType, tokenValue));
            }
            return ret;
        }

        #region Simulace PN - firing

        /// <summary>
        /// Fires the transition with one of its possible bindings chosen at random.
        /// </summary>
        public override void Fire()
        {
            // FireTransitionFiring runs first and FireTransitionFired after, even when no binding
            // exists and no token moves.
            FireTransitionFiring();

            List<GlobalBinding> tmpBindings = GetPossibleBindings(false);

            if (tmpBindings.Count > 0)
            {
                int j = random.Next(tmpBindings.Count);
                FireWithBinding(tmpBindings[j]);
            }

            FireTransitionFired();
            // A timed transition gets a new firing time only if it is still enabled after the
            // tokens moved; otherwise its time goes back to the unset marker.
            if (this.IsTimed)
            {
                if (this.ConnectedEdgesEnabled)
                {
                    SetNewTau();
                }
                else
                {
                    DeleteTau();
                }
            }
        }

        /// <summary>
        /// Loads the binding into the net's non-constant variables; variables the binding does not
        /// name keep what ResetAllVariables left. All input tokens are removed before any output
        /// token is added, so a place on both sides first loses tokens and then regains them.
        /// </summary>
        public void FireWithBinding(GlobalBinding binding)
        {
            this.ContainingNet.ColouredNetData.ResetAllVariables();

            foreach (Variable v in this.ContainingNet.ColouredNetData.Variables)
            {
                if (!v.IsConstant)
                {
                    ColouredSingleToken token = binding.GetBindedToken(v);
                    if (token != null)
                    {
                        v.Token = token;
                    }
                }
            }

            //remove tokens
            foreach (var item in this.presenceByValue)
            {
                MultiValue mv = item.Key;
                List<ColouredPlace> placeList = item.Value;
                if (placeList != null)
                {
                    ColouredDescartesToken token = mv.Token;
                    
                    foreach (ColouredPlace place in placeList)
                    {
                        place.RemoveToken(token);
                    }
                }
            }

            foreach (ColouredEdge arc in OutputEdges)
            {
                if (arc != null)
                {
                    // An output arc whose real target is not a coloured place ends firing with
                    // NullReferenceException, after the input tokens were already removed.
                    ColouredPlace place = arc.RealTarget as ColouredPlace;
                    if (place == null)
                    {
                        throw new NullReferenceException();
                    }
                   
                    foreach (MultiValue mv in arc.ArcExpressionValues)
                    {
                        place.AddToken(mv.Token);
                    }
                }
            }
        }

        #endregion Simulace PN - firing

        /// <summary>
        /// Re-parses after the base reset and before sampling a new time, so a guard that fails to
        /// parse throws PNResetException before any tau is set.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            ReParseAll();
            this.SetNewTau();
        }

        string guardExpression;

        [Category("Coloured net")]
        [Editor(typeof(MultilineStringEditor), typeof(UITypeEditor))]
        public string Guard
        {
            get
            {
                return guardExpression;
            }
            // Only changed text is parsed. The text is stored before parsing, so after a failure
            // Guard holds the failing text and HasError is set; a successful parse clears it.
            set
            {
                bool dirty = guardExpression != value;
                guardExpression = value;

                if (dirty)
                {
                    try
                    {
                        ParseGuard();
                        hasError = false;
                    }
                    catch (Exception e)
                    {
                        hasError = true;
                        throw e;
                    }
                }
            }

        }


        /// <summary>
        /// Searches with stopOnFirst, so checking enablement runs one binding search and leaves the
        /// values holding the tokens of the last state tried.
        /// </summary>
        public override bool ConnectedEdgesEnabled
        {
            get
            {
                return GetPossibleBindings(true).Count > 0;
            }
        }

        public static string ElementName
        {
            get
            {
                return "Coloured transition";
            }
        }

        /// <summary>
        /// Priority is set before Distrib, so a timed copy ends with priority -1 as the original.
        /// </summary>
        public override Element Clone(PetriNet containingNet)
        {
            // Guard is set last through its setter, which parses it, so a guard that fails to
            // parse makes Clone throw.
            return new ColouredTransition(containingNet)
            {
                Name = this.Name,
                Coordinate = this.Coordinate,
                Orientation = this.Orientation,
                FillColor = this.FillColor,
                BorderColor = this.BorderColor,
                Priority = this.Priority,
                Distrib = this.Distrib == null ? null : this.Distrib.Copy(),
                Guard = this.Guard
            };
        }


        #region Konstruktor

        public ColouredTransition(PetriNet containingNet)
            : base(containingNet)
        {
            FillColor = VisualizeSettings.ColouredNodeDefaultColor;         
        }

        /// <summary>
        /// Loads a transition from PNML. A condition/text child is required, because its text is
        /// read without a check. Priority is read before the distribution, so when both are present
        /// the distribution wins and the priority becomes -1. A guard that fails to parse is still
        /// kept, because the exception is swallowed, and HasError marks it.
        /// </summary>
        public ColouredTransition(PetriNet containingNet, XmlNode xmlnode)
            : base(containingNet, xmlnode)
        {
            string gexpr = xmlnode.SelectSingleNode("condition/text").InnerText;
            XmlNode toolspecific_node = XmlHelper.GetToolspecificNode(xmlnode.ChildNodes);

            #region dekodovani casu

            if (toolspecific_node != null)
            {
                if (toolspecific_node["priority"] != null)
                    Priority = int.Parse(toolspecific_node["priority"].InnerText);
                else
                    Priority = DEFAULT_PRIORITY;


                if (toolspecific_node["distribution"] != null)
                {
                    // The type attribute must name a DistributionType member, which is the form
                    // WritePNML writes; any other name throws.
                    string distrib_type = toolspecific_node["distribution"].Attributes["type"].InnerText;
                    Distribution.DistributionType t=(Distribution.DistributionType)(Enum.Parse(typeof(Distribution.DistributionType), distrib_type));
                    String str_param1 = null;
                    String str_param2 = null;
                    int param1 = 0;
                    int param2 = 0;

                    if (toolspecific_node["distribution"]["param1"] != null)
                        str_param1 = toolspecific_node["distribution"]["param1"].InnerText;
                    if (toolspecific_node["distribution"]["param2"] != null)
                        str_param2 = toolspecific_node["distribution"]["param2"].InnerText;
                    if (str_param1 != null)
                        param1 = int.Parse(str_param1);
                    if (str_param2 != null)
                        param2 = int.Parse(str_param2);

                    // param2 counts only together with param1, so a lone param2 gives 0. The count
                    // must match what the type takes: a two-parameter type with only param1 gives
                    // 1 and throws ArgumentException.
                    int paramsInput = 0;
                    if (str_param1 != null) paramsInput = 1;
                    if ((str_param1 != null) && (str_param2 != null))
                        paramsInput = 2;

                    if (Distribution.GetParamNumber(t) == paramsInput)
                        switch (paramsInput)
                        {
                            case 0:
                                this.Distrib = new Distribution(t);
                                break;
                            case 1:
                                this.Distrib = new Distribution(t, param1);
                                break;
                            case 2:
                                this.Distrib = new Distribution(t, param1, param2);
                                break;
                            default:
                                break;
                        }
                    else
                        throw new ArgumentException("Distribution parameter error.");
                }
            }
            #endregion dekodovani casu
            try
            {
                Guard = gexpr;
            }
            catch
            {
            }
        }

        #endregion Konstruktor


        /// <summary>
        /// Transitions listed in EnabledTransitions get a red hatched fill and a wider red border
        /// instead of the plain ones.
        /// </summary>
        public override void Draw(GraphicsAdapter g, AppMode appMode, List<TransitionNode> EnabledTransitions)
        {
            
            VisualPack v = customVP == null ? ownVP : customVP;

            // w and h are half sizes: a vertical transition is 10 wide and 20 high, a horizontal
            // one 20 wide and 10 high, centred on Coordinate.
            int w = orientation == TransitionOrientation.Vertical ? 5 : 10;
            int h = orientation == TransitionOrientation.Vertical ? 10 : 5;

            if(!EnabledTransitions.Contains(this))
            { 
                using (SolidBrush fill = new SolidBrush(v.FillColor))
                {
                    g.FillRectangle(fill, Coordinate.X - w, Coordinate.Y - h, w * 2, h * 2);
                }
            }
            else
            {
                using (HatchBrush hb = new HatchBrush(HatchStyle.BackwardDiagonal, Color.Red, v.FillColor))
                {
                    g.FillRectangle(hb, Coordinate.X - w, Coordinate.Y - h, w * 2, h * 2);
                }
            }
           
            Color borderColor;
            if (v.Selected)
            {
                borderColor = v.SelectionColor;
            }
            else if (v.Highlighted)
            {
                borderColor = v.HighlightColor;
            }
            else
            {
                borderColor = v.BorderColor;
            }
            
            if(!EnabledTransitions.Contains(this))
            {
                using (SolidBrush nbb = new SolidBrush(borderColor))
                {
                    using (Pen nbp = new Pen(nbb, 2))
                    {
                        g.DrawRectangle(nbp, Coordinate.X - w, Coordinate.Y - h, w * 2, h * 2);
                    }
                }
            }
            else
            {
                using (SolidBrush nbb = new SolidBrush(Color.Red))
                {
                    using (Pen nbp = new Pen(nbb, 3))
                    {
                        g.DrawRectangle(nbp, Coordinate.X - w, Coordinate.Y - h, w * 2, h * 2);
                    }
                }
            }

            // Timed transitions get a small T: with d = 2 the bar spans X-2 to X+2 at Y-1, and the
            // stem runs from there down to Y+3.
            if (IsTimed)
            {
                using (SolidBrush bb = new SolidBrush(borderColor))
                {
                    using (Pen bp = new Pen(bb, 1))
                    {
                        int x, y,
                            d = 2;
                        x = Coordinate.X;
                        y = Coordinate.Y - d + 1;
                        g.DrawLine(bp, new Point(x - d, y), new Point(x + d, y));
                        g.DrawLine(bp, new Point(x, y), new Point(x, y + 2 * d));
                    }
                }
            }

            if(VisualizeSettings.ShowNames && this.NameVisible)
            {
                DrawName(g);
            }

            if (VisualizeSettings.ShowTransitionCommands)
            {
                DrawCommand(g);
            }

            // Guard text is shown under the same setting as the command text.
            if (VisualizeSettings.ShowTransitionCommands)
            {
                DrawGuard(g);
            }

            // Painted after the shape and texts, as a 30 by 30 square centred on the transition.
            if (v.Selected && v.MoreVisibleSelection)
            {
                using (SolidBrush bgb = new SolidBrush(v.SelectionBackgroundColor))
                {
                    g.FillRectangle(bgb, Coordinate.X - 15, Coordinate.Y - 15, 30f, 30f);
                }
            }
        }

        private void DrawGuard(GraphicsAdapter g)
        {
            if (Guard == null || Guard == "")
            {
                //nemalovat
                return;
            }
            using (Font f_guard = new Font("Courier", 9f, FontStyle.Italic))
            {
                using (SolidBrush sb_param = new SolidBrush(HasError ? VisualizeSettings.ErrorColor : VisualizeSettings.GuardTextColor))
                {
                    // The guard is placed 10 pixels below the centre, or 25 when names are shown.
                    // It sits in an 80 by 20 box centred on X+1, wrapped in brackets, and uses the
                    // error colour when HasError is set.
                    int voffset = 10;
                    if (VisualizeSettings.ShowNames)
                        voffset += 15;
                    PointF ptf_cond = new Point(Coordinate.X + 1, Coordinate.Y + voffset);

                    RectangleF rct_cond = new RectangleF(new PointF(ptf_cond.X - 40, ptf_cond.Y), new SizeF(80, 20));
                    
                    using (StringFormat strFormat_cond = new StringFormat())
                    {
                        strFormat_cond.Alignment = StringAlignment.Center;
                        strFormat_cond.LineAlignment = StringAlignment.Near;

                        g.DrawString("[" + Guard+ "]", f_guard, sb_param, rct_cond, strFormat_cond);
                    }
                }
            }
        }

        public override string GetDescription()
        {
            if (distribution == null)
                return "Coloured transition ; " + this.Name;
            else
                return "Coloured transition ; " + this.Name + ", fireable in " + (this.tau - this.ContainingNet.LogicTime) + " @" + this.tau;
        }

        #region Zapis do XML

        /// <summary>
        /// Zapise sam sebe jako element transition do XML.
        /// </summary>
        /// <param name="writer"></param>
        public override void WritePNML(XmlWriter writer)
        {
            // Writes the raw guard text under condition/text, plus tool-specific settings, among
            // them the priority and distribution that the XML constructor reads back.
            writer.WriteStartElement("transition");
            writer.WriteAttributeString("id", this.Id);

            WritePNMLName(writer);

            WritePNMLPositionAndColor(writer);

            #region condition

            writer.WriteStartElement("condition");
            writer.WriteElementString("text", this.Guard);
            writer.WriteComment("TODO: write parsed guard");
            writer.WriteEndElement();

            #endregion condition

            #region Toolspecific
            XmlHelper.WriteToolspecificStart(writer);

            writer.WriteElementString("orientation", this.Orientation.ToString());
            // A timed transition writes priority -1. On load, the Priority setter ignores it and
            // the distribution sets -1 again.
            writer.WriteElementString("priority", this.Priority.ToString());
            writer.WriteElementString("important", this.Important.ToString());
            writer.WriteElementString("abnormal", this.Abnormal.ToString());

            #region distribution

            if (distribution != null)
            {
                writer.WriteStartElement("distribution");
                writer.WriteAttributeString("type", this.distribution.Type.ToString());
                if (distribution.GetParamName(1) != null)
                    writer.WriteElementString("param1", this.distribution.GetParam(1).ToString());
                if (distribution.GetParamName(2) != null)
                    writer.WriteElementString("param2", this.distribution.GetParam(2).ToString());
                writer.WriteEndElement();
            }
            #endregion distribution

            WritePNMLTextAlign(writer);

            writer.WriteElementString("command", this.Command);

            XmlHelper.WriteToolspecificEnd(writer);
            #endregion Toolspecific

            writer.WriteEndElement();
        }

        #endregion Zapis do XML

        #region Serialization

        public override string ToolTipText
        {
            get
            {
                if(String.IsNullOrWhiteSpace(Guard))
                {
                    // Without a guard the tooltip is one line; otherwise the guard follows on a
                    // second line.
                    return String.Format("Name: {1}", Environment.NewLine, Name);
                }
                else
                {
                    return String.Format("Name: {1}{0}Guard: {2}", Environment.NewLine, Name, Guard);
                }
            }
        }

        #endregion Serialization

        #region CPN-specific stuff - time and probability


        /// <summary>
        /// Gets or sets the object defining probability distribution.
        /// </summary>
        [Category("Operation"), DisplayName("Distribution"),
        Description("Probability distribution assigned to the transition."),
        Editor(typeof(DistributionEditor), typeof(UITypeEditor)), Browsable(false)]
        public Distribution Distrib
        {
            get
            {
                return this.distribution;
            }
            // Setting a distribution makes the transition timed: the priority becomes -1 and a
            // first firing time is sampled at once. Clearing it restores DEFAULT_PRIORITY only
            // while the priority is negative.
            set
            {
                distribution = value;
                if (value != null)
                {
                    // time transition, set negative priority
                    priority = -1;
                    this.SetNewTau();
                }
                else
                {
                    if (priority < 0)
                        // reset to default priority
                        priority = DEFAULT_PRIORITY;
                }
            }
        }

        /// <summary>
        /// Gets the logic time when the transition will be fireable.
        /// </summary>
        [Category("Operation"), DisplayName("Tau"),
        Description("The logic time when the transition will be fireable."), Browsable(false)]
        public double Tau
        {
            get
            {
                if (!IsTimed)
                    return 0;
                else
                    return tau;
            }
        }

        /// <summary>
        /// The firing time is the current logic time plus a sampled delay, so logic time 5 and a
        /// sample of 3 give 8. Untimed transitions are left unchanged.
        /// </summary>
        public void SetNewTau()
        {
            if (IsTimed)
                tau = this.ContainingNet.LogicTime + distribution.GenerateValue();
        }

        public void DeleteTau()
        {
            if (IsTimed)
                tau = int.MaxValue;
        }

        [Browsable(false)]
        public bool IsTauSet
        {
            get
            {
                return (tau < int.MaxValue) && IsTimed;
            }
        }

        [Browsable(false)]
        public bool IsTimed
        {
            get
            {
                return !(distribution == null);
            }
        }

        /// <summary>
        /// Gets or sets the priority of transition.
        /// </summary>
        [Category("Operation"),
        Description("Priority of transition."),
        ReadOnly(false), Browsable(false)]
        public override int Priority
        {
            get
            {
                return priority;
            }
            // Only positive values are accepted, and any other value is ignored. Accepting one
            // clears the distribution field directly, bypassing Distrib, so tau keeps its last
            // value.
            set
            {
                if (value > 0)
                {
                    priority = value;
                    // nelze mit transition jako prioritni i casovanou zaroven
                    distribution = null;
                }
            }
        }

        #endregion CPN-specific stuff - time and probability
    }
}
