/*
 * A place node of a coloured Petri net that keeps three multisets of Descartes tokens: the initial
 * marking (with the string it was parsed from), the current marking, and the unlocked part of the
 * current marking that simulation may still take. Changing the colour set empties all three and
 * resets the connected edges, and the initial string can only be parsed once a colour set is set.
 * Reset reparses the string and copies the initial marking into both the current and unlocked
 * sets. LockToken then removes tokens from the unlocked set only, and ClearTokenLocks refills it
 * from the current marking. The place also loads from and writes to PNML and draws itself with its
 * tokens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.ComponentModel;
using System.Drawing;
using PetriNetBase.PNException;
using PetriNetBase.CPN;
using System.Drawing.Design;
using PetriNetBase.CPN.Binding;

namespace PetriNetBase.CPN
{
    [Serializable()]
    public class ColouredPlace : PlaceNode
    {
        /// <summary>
        /// Token type - coloured set
        /// </summary>
        private ColouredDescartesTokenType tokenType = null;

        /// <summary>
        /// String which has been used for initializing initial tokens
        /// </summary>
        private string initialTokensString = null;
        
        /// <summary>
        /// Token type - coloured set
        /// </summary>
        [CategoryAttribute("Coloured net"),
        DescriptionAttribute("Coloured set."),
        DisplayName("Coloured set"),
        ReadOnlyAttribute(false),
        TypeConverter(typeof(ColouredTokenTypeTypeConverter))]
        public ColouredDescartesTokenType TokenType
        {
            get
            {
                return tokenType;
            }

            // Setting the same type again does nothing. A different type discards all three
            // markings and the initial string, which were built for the old colour set, and then
            // resets every input and output edge.
            set
            {
                if (this.tokenType != value)
                {
                    tokens.Clear();
                    initialTokens.Clear();
                    unlockedTokens.Clear();
                    initialTokensString = null;
                    this.tokenType = value;
                    ResetConnectedEdges();
                }
            }
        }

        /// <summary>
        /// Initial marking string
        /// </summary>
        [CategoryAttribute("Coloured net"),
        DescriptionAttribute("Initial tokens"),
        Browsable(true),
        DisplayName("Initial tokens"),
        MergableProperty(false),
        Editor(typeof(ColouredTokensOnAPlaceEditor), typeof(UITypeEditor))]
        public string InitialTokensString 
        {
            get { return this.initialTokensString; }
            // The type check comes before the null check, so even a null value throws on an
            // untyped place. On a typed place a null value is ignored and keeps the old string and
            // marking.
            set 
            {
                if (TokenType == null)
                    throw new PNInvalidArgumentException(-1, "Please set coloured set first!");

                if (value != null) {
                    this.initialTokensString = value;
                    ParseInitialTokensString();
                }
            }
        }

        /// <summary>
        /// Initial marking
        /// </summary>
        private MultiSet<ColouredDescartesToken> initialTokens = new MultiSet<ColouredDescartesToken>();
        [CategoryAttribute("Coloured net"),
       DescriptionAttribute("Initial tokens"),
       Browsable(false),
       DisplayName("Initial tokens"),
       MergableProperty(false),
       Editor(typeof(ColouredTokensOnAPlaceEditor), typeof(UITypeEditor)),
       TypeConverter(typeof(TokenMultisetConverter))]
        public virtual MultiSet<ColouredDescartesToken> InitialTokens
        {
           get { return this.initialTokens; }
           // Replaces the multiset object itself and regenerates the string from it, so
           // InitialTokensString stays in step. The current marking is left alone until the next
           // reset.
           set 
            {
                if (value == null)
                    throw new PNInvalidArgumentException(-1, "Initial tokens can not be null.");

                this.initialTokens = value;
                this.initialTokensString = Parser.TokensToString(initialTokens);
            }
        }

        /// <summary>
        /// A failure to reset one edge is swallowed, so the remaining edges are still reset and the
        /// type change still completes.
        /// </summary>
        private void ResetConnectedEdges()
        {
            foreach (Edge edge in InputEdges)
            {
                try
                {
                    edge.Reset();
                }
                catch
                {
                }
            }
            foreach (Edge edge in OutputEdges)
            {
                try
                {
                    edge.Reset();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Occurs when token set changes.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event TokenSetChangedHandler TokenSetChanged;

        /// <summary>
        /// Current marking
        /// </summary>
        private MultiSet<ColouredDescartesToken> tokens = new MultiSet<ColouredDescartesToken>();
        [Browsable(false)]
        public virtual MultiSet<ColouredDescartesToken> Tokens
        {
            get { return this.tokens; }
            // A new marking drops every lock, because ClearTokenLocks rebuilds the unlocked set
            // from it. TokenSetChanged is raised afterwards, and only when it has subscribers.
            set
            {
                this.tokens = value;
                this.ClearTokenLocks();
                if (TokenSetChanged != null)
                    TokenSetChanged(this);
            }
        }

        /// <summary>
        /// Marking, which has not been used by simulation tool yet.
        /// Only for simulation.
        /// </summary>
        protected MultiSet<ColouredDescartesToken> unlockedTokens = new MultiSet<ColouredDescartesToken>();

        public ColouredPlace(PetriNet containingNet) : base(containingNet) 
        {
            FillColor = VisualizeSettings.ColouredNodeDefaultColor;
        }

        /// <summary>
        /// Without a type/structure element the place stays untyped and the marking is not read.
        /// Any failure to read the usersort declaration or to look it up becomes an unknown-type
        /// error. The marking text is read only after the type is set, since the
        /// InitialTokensString setter needs it. A missing hlinitialMarking/text node ends up as the
        /// parse error.
        /// </summary>
        public ColouredPlace(PetriNet containingNet, XmlNode xmlnode) : base(containingNet, xmlnode) 
        {
            if (xmlnode.SelectSingleNode("type/structure") == null)
            {
                TokenType = null;
                return;
            }

            try
            {
                string tokenShortName = xmlnode.SelectSingleNode("type/structure/usersort").Attributes["declaration"].InnerText;
                this.TokenType = ContainingNet.ColouredNetData.GetComplexTokenTypeByShortName(tokenShortName);
            }
            catch
            {
                throw new PNInvalidArgumentException(-1, "Unknown type in PNML file at " + this.Name);   
            }

            try
            {
                InitialTokensString = xmlnode.SelectSingleNode("hlinitialMarking/text").InnerText;
            }
            catch
            {
                throw new PNInvalidArgumentException(-1, string.Format("Unable to parse initial tokens of {0}.", this.Name));
            }
        }

        /// <summary>
        /// Parses the initial tokens string into the initial marking.
        /// </summary>
        protected void ParseInitialTokensString()
        {
            // A null string leaves the existing initial marking as it is. Otherwise the marking is
            // replaced by a freshly parsed multiset.
            if (InitialTokensString != null)
                initialTokens = Binding.Parser.ParseInitialTokens(TokenType, InitialTokensString);
        }

        public static string ElementName 
        {
            get { return "Coloured place"; }
        }

        /// <summary>
        /// Returns completed description of Place
        /// </summary>
        /// <returns>String with place description.</returns>
        public override string GetDescription() 
        {
            return "Coloured place ; " + Name; 
        }

        /// <summary>
        /// Draws coloured place on Graphic.
        /// </summary>
        /// <param name="g">GraphicsAdapter</param>
        /// <param name="appMode">AppMode</param>
        /// <param name="EnabledTransitions">List of enabled transitions. Used for coloured transitions.</param>
        public override void Draw(GraphicsAdapter g, AppMode appMode, List<TransitionNode> EnabledTransitions)
        {
            // A custom visual pack, when one is set, takes precedence over the node's own.
            VisualPack actual = customVP == null ? ownVP : customVP;

            using (SolidBrush brush = new SolidBrush(actual.FillColor))
                g.FillEllipse(brush, Coordinate.X - 10, Coordinate.Y - 10, 20, 20);

            // The border colour is chosen in order: selection, then highlight, then the normal
            // border. An untyped place overrides all of them with the error colour, and that
            // colour is also used for its tokens.
            Color borderColor;
            if (actual.Selected)
                borderColor = actual.SelectionColor;
            else if (actual.Highlighted)
                borderColor = actual.HighlightColor;
            else
                borderColor = actual.BorderColor;

            if (TokenType == null)
                borderColor = VisualizeSettings.ErrorColor;

            using (SolidBrush brush1 = new SolidBrush(borderColor))
            {
                using (Pen pen = new Pen(brush1,2))
                {
                    g.DrawEllipse(pen, Coordinate.X - 10, Coordinate.Y - 10, 20, 20);
                }
            }

            Color tokenColor = TokenType == null ? borderColor : TokenType.Color;
            DrawTokens(g, tokenColor, appMode);

            if (VisualizeSettings.ShowNames && NameVisible)
                DrawName(g);
            if (TokenType != null)
                DrawTokenType(g);

            // The selection background is filled last, so it is painted over the place and its
            // labels.
            if (actual.Selected && actual.MoreVisibleSelection)
                using (SolidBrush brush1 = new SolidBrush(actual.SelectionBackgroundColor))
                    g.FillRectangle(brush1, Coordinate.X - 15, Coordinate.Y - 15, 30, 30);

        }

        private void DrawToken(GraphicsAdapter g, int x, int y, Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
            {
                using (Pen pen = new Pen(brush, 1))
                {
                    g.DrawEllipse(pen, x - 2, y - 2, 4, 4);
                    g.FillEllipse(brush, x - 2, y - 2, 4, 4);
                }
            }
        }

        private void DrawTokens(GraphicsAdapter g, Color color, AppMode appMode)
        {
            // In design mode the initial marking is counted, otherwise the current one. Up to four
            // tokens are drawn as small dots around the centre. For example, three tokens go to
            // (x-4, y-2), (x+4, y-2) and (x, y+4). Five or more are shown as a number centred in
            // the circle.
            int tokenCount = (appMode == AppMode.DesignMode ? initialTokens.ElementCount : tokens.ElementCount);
            switch (tokenCount)
            {
                case 0:
                    break;
                case 1:
                    DrawToken(g, Coordinate.X, Coordinate.Y, color);
                    break;
                case 2:
                    DrawToken(g, Coordinate.X - 4, Coordinate.Y, color);
                    DrawToken(g, Coordinate.X + 4, Coordinate.Y, color);
                    break;
                case 3:
                    DrawToken(g, Coordinate.X - 4, Coordinate.Y - 2, color);
                    DrawToken(g, Coordinate.X + 4, Coordinate.Y - 2, color);
                    DrawToken(g, Coordinate.X, Coordinate.Y + 4, color);
                    break;
                case 4:
                    DrawToken(g, Coordinate.X - 4, Coordinate.Y - 3, color);
                    DrawToken(g, Coordinate.X + 4, Coordinate.Y - 3, color);
                    DrawToken(g, Coordinate.X - 4, Coordinate.Y + 3, color);
                    DrawToken(g, Coordinate.X + 4, Coordinate.Y + 3, color);
                    break;
                default:
                    using (Font font = new Font("Arial", 8))
                    {
                        using (SolidBrush solidBrush = new SolidBrush(color))
                        {
                            RectangleF rect = new RectangleF(Coordinate.X -9, Coordinate.Y -9, 20, 20);
                            using (StringFormat stFormat = new StringFormat())
                            {
                                stFormat.Alignment = StringAlignment.Center;
                                stFormat.LineAlignment = StringAlignment.Center;

                                g.DrawString(tokenCount.ToString(), font, solidBrush, rect, stFormat);
                            }
                        }
                    }
                    break;
            }
        }

        private void DrawTokenType(GraphicsAdapter g)
        {
            using (Font font = new Font("Arial", 8f, FontStyle.Underline))
            {
                using (SolidBrush solidBrush = new SolidBrush(Color.Black))
                {
                    // With far line alignment the text's bottom edge sits on this point, so the
                    // centred type name appears above and to the right of the 20-pixel circle.
                    PointF point = new Point(Coordinate.X + 12, Coordinate.Y - 12);

                    using (StringFormat drawFormat = new StringFormat()
                    {
                        Alignment = StringAlignment.Center,
                        LineAlignment = StringAlignment.Far
                    })
                    {
                        g.DrawString(TokenType.ShortName, font, solidBrush, point, drawFormat);
                    }
                }
            }
        }

        /// <summary>
        /// Adds token to the initial marking
        /// </summary>
        /// <param name="colouredToken">Token to be added.</param>
        public virtual void AddInitialToken(ColouredDescartesToken colouredToken)
        {
            // The place adopts the token's type. If that type differs, the setter empties all
            // markings first, so the place ends up holding only this token. The initial string is
            // not regenerated here; OnInitialTokensMofification does that.
            TokenType = colouredToken.TokenType;
            initialTokens.AddElement(colouredToken);
        }

        /// <summary>
        /// Adds token to current marking
        /// </summary>
        /// <param name="colouredToken">Token to be added.</param>
        public virtual void AddToken(ColouredDescartesToken colouredToken)
        {
            // Same type rule as AddInitialToken. The token is also added to the unlocked set, so
            // simulation can take it at once.
            TokenType = colouredToken.TokenType;
            tokens.AddElement(colouredToken);
            unlockedTokens.AddElement(colouredToken);
        }

        /// <summary>
        /// Copies tokens from specified multiset to current marking.
        /// </summary>
        /// <param name="source">Token source.</param>
        public virtual void CopyTokensFrom(MultiSet<ColouredDescartesToken> source)
        {
            // After copying, ClearTokenLocks rebuilds the unlocked set from the resulting marking,
            // which releases any locks. Unlike the Tokens setter, this raises no TokenSetChanged
            // event.
            source.CopyTo(tokens);
            ClearTokenLocks();
        }

        /// <summary>
        /// Removes token from the initial marking.
        /// </summary>
        /// <param name="colouredToken">Token to be removed.</param>
        public virtual void RemoveInitialToken(ColouredDescartesToken colouredToken)
        {
            initialTokens.RemoveElement(colouredToken);
        }

        /// <summary>
        /// Removes token from the current marking
        /// </summary>
        /// <param name="colouredToken">Token to be removed.</param>
        public virtual void RemoveToken(ColouredDescartesToken colouredToken)
        {
            // The token is removed from both sets, so the unlocked set cannot hold a token the
            // marking no longer has.
            tokens.RemoveElement(colouredToken);
            unlockedTokens.RemoveElement(colouredToken);
        }

        /// <summary>
        /// Gets given token in current marking for use in simulation, which means 
        /// that the token will not be available to another transition until simulation is reset.
        /// </summary>
        /// <param name="colouredToken">Token to be locked.</param>
        /// <returns>True if token was available, otherwise false.</returns>
        public virtual bool LockToken(ColouredDescartesToken colouredToken)
        {
            // Locking takes the token only out of the unlocked set; the current marking still
            // holds it. The call returns false when no unlocked occurrence remains.
            if (!unlockedTokens.HasElement(colouredToken)) return false;
            unlockedTokens.RemoveElement(colouredToken);
            return true;
        }

        /// <summary>
        /// Clears all locks on current marking tokens.
        /// </summary>
        public virtual void ClearTokenLocks()
        {
            // Clearing first makes the unlocked set an exact copy of the current marking.
            unlockedTokens.Clear();
            tokens.CopyTo(unlockedTokens);
        }

        /// <summary>
        /// Clears current marking
        /// </summary>
        public virtual void ClearTokens()
        {
            // Only the current marking is cleared. The unlocked set keeps its tokens until
            // ClearTokenLocks or ResetTokens runs.
            tokens.Clear();
        }

        /// <summary>
        /// Copies initial marking to current marking.
        /// </summary>
        public virtual void ResetTokens()
        {
            // An untyped place fails with error code 2002. Otherwise the current and unlocked sets
            // are both rebuilt from the initial marking, which also releases every lock.
            if (TokenType == null)
                throw new PNResetException() { ErrorCode = 2002,
                    ErrorMessage = string.Format("The colour set of the {0} place is unknown.", Name)};

            this.tokens.Clear();
            initialTokens.CopyTo(tokens);
            this.unlockedTokens.Clear();
            initialTokens.CopyTo(unlockedTokens);
        }

        public override void Kill()
        {
            base.Kill();
            // After the base cleanup, the place detaches itself from a reference parent if it has
            // one.
            if (HasParentReference())
                referenceParent.DeleteChildReference(this);
        }

        /// <summary>
        /// Returns initial tokens as string - for GUI usage.
        /// </summary>
        /// <returns>Initial tokens as string.</returns>
        private string InitialTokensToString()
        {
            return Parser.TokensToString(InitialTokens);
        }

        /// <summary>
        /// The type element is always written, but it gets text and structure only when the place
        /// is typed. A missing structure is exactly what the loading constructor reads back as
        /// untyped.
        /// </summary>
        public override void WritePNML(XmlWriter writer)
        {
            writer.WriteStartElement("place");
            writer.WriteAttributeString("id", Id);

            WritePNMLName(writer);

            WritePNMLPositionAndColor(writer);

            writer.WriteStartElement("type");
            
            if (TokenType != null)
            {
                writer.WriteElementString("text", TokenType.ShortName);
                writer.WriteStartElement("structure");
                TokenType.WritePNMLReference(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("hlinitialMarking");
            writer.WriteElementString("text", InitialTokensString);
            writer.WriteEndElement();

            XmlHelper.WriteToolspecificStart(writer);
            WritePNMLTextAlign(writer);  
            writer.WriteElementString("interface", this.Interface.ToString());
            XmlHelper.WriteToolspecificEnd(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The type is set before the initial tokens because the type setter empties the markings.
        /// The InitialTokens setter then regenerates the string from the copied multiset. The
        /// current marking is not copied, so the clone starts with an empty one.
        /// </summary>
        public override Element Clone(PetriNet containingNet)
        {
            ColouredPlace newPlace = new ColouredPlace(containingNet);
            newPlace.Coordinate = this.Coordinate;
            newPlace.CopyAttributesFromOtherNode(this);
            newPlace.TokenType = this.TokenType;
            newPlace.InitialTokens = this.InitialTokens.MakeCopy();
            return newPlace;
        }

        /// <summary>
        /// The string is reparsed before copying, so the initial string is what a reset restores.
        /// ResetTokens throws if the place is untyped.
        /// </summary>
        public override void Reset()
        {
            ParseInitialTokensString();
            ResetTokens();
        }

        /// <summary>
        /// Call this after changing the initial multiset in place, for example through
        /// AddInitialToken or RemoveInitialToken, so the stored string matches it again.
        /// </summary>
        public void OnInitialTokensMofification()
        {
            initialTokensString = Parser.TokensToString(initialTokens);
        }

        public override string ToolTipText
        {
            get
            {
                string type = TokenType == null ? "unknown" : TokenType.LongName;
                // Current tokens are listed only when they differ from the initial marking and are
                // not empty.
                if (InitialTokens.Equals(Tokens) || Tokens.ElementCount == 0)
                    return String.Format("Name: {1}{0}Type: {2}{0}Initial tokens: {3}",
                        Environment.NewLine, Name, type, InitialTokensString);
                else
                    return String.Format("Name: {1}{0}Type: {2}{0}Initial tokens: {3}{0}Current tokens: {4}",
                        Environment.NewLine, Name, type, InitialTokensString, Parser.TokensToString(Tokens));
            }
        }

        public delegate void TokenSetChangedHandler(ColouredPlace place);
    }
}
