/*
 * Models a Petri net place with a capacity, an initial marking and a live token count, plus a
 * reference variant that repeats an existing place elsewhere in a net. A reference parent and its
 * child references share one marking: a write on a child is forwarded to the parent's setter,
 * which stores the value in its own field and in each child's field directly. The capacity that
 * applies is the parent's for a child and the place's own otherwise, and a value above it is
 * refused. Places are read from and written to PNML elements, and Draw paints the circle, a
 * capacity bar, tokens or a count, the name and the selection square. ReferencePlace keeps a
 * VisualEdge and kills the edges attached to it along with itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace PetriNetBase
{
    /// <summary>
    /// Setting Capacity clamps both counts, and every accepted assignment to InitialTokenCount
    /// restarts the live count from it.
    /// </summary>
    [Serializable]
    public class Place : PlaceNode
    {
        #region CONSTRUCTORS

        /// <summary>
        /// A new place starts with no tokens and a default CapacityInt; fields are set directly, so
        /// no capacity check runs and no event is raised.
        /// </summary>
        public Place(PetriNet containingNet)
            : base(containingNet)
        {
            capacity = new CapacityInt();
            tokenCount = 0;
            initialTokenCount = 0;
        }
        /// <summary>
        /// Used by reference places: both counts come from the parent's fields, so the new
        /// reference starts with the parent's marking, while capacity gets a fresh default; a
        /// child's capacity checks read the parent's Capacity instead.
        /// </summary>
        protected Place(PetriNet containingNet, Place referenceParent)
            : base(containingNet, referenceParent)
        {
            capacity = new CapacityInt();
            tokenCount = referenceParent.TokenCount;
            initialTokenCount = referenceParent.InitialTokenCount;
        }
        /// <summary>
        /// Reads the place-specific parts of a PNML place after the base constructors have read the
        /// shared node data.
        /// </summary>
        public Place(PetriNet containingNet, XmlNode xmlnode)
            : base(containingNet, xmlnode)
        {
            try
            {
                // A missing initialMarking element gives 0, and text that int.Parse rejects also
                // falls back to 0 through the catch.
                if (xmlnode["initialMarking"] != null)
                    initialTokenCount = int.Parse(XmlHelper.GetTextOrValue(xmlnode["initialMarking"]));
                else
                    initialTokenCount = 0;
            }
            catch
            {
                initialTokenCount = 0;
            }
            try
            {
                // Capacity is recreated before parsing, so every skipped branch and the catch
                // below leave the default.
                capacity = new CapacityInt();
                string s = XmlHelper.GetTextOrValue(xmlnode["capacity"]);
                // The standard capacity element wins, and the toolspecific capacity child is read
                // only when its text is empty. WritePNML writes the toolspecific capacity for
                // every place but the standard one only for limited places, so an unlimited place
                // reaches this fallback on reload.
                if (s.Length == 0)
                {
                    XmlNode xn = XmlHelper.GetToolspecificNode(xmlnode.ChildNodes);
                    // A legosabb modell szerint...
                    if (xn != null)
                    {
                        if (xn["capacity"] != null)
                           	s = xn["capacity"].InnerText;
                    }
                }
                // Any other non-empty text must parse as an integer; a parse failure lands in the
                // catch and leaves the default capacity.
                if (s != null && s != "" && s != "Unlimited")  //akármennyi kapacitására beállítva
                    capacity.Value = int.Parse(s);
            }
            catch (Exception)
            {
                capacity = new CapacityInt();
            }
            // The live count is copied from the initial marking by field assignment, bypassing the
            // setters, so a loaded marking is not checked against the loaded capacity and
            // TokenCountChanged is not raised.
            tokenCount = initialTokenCount;
        }

        #endregion

        #region CLONE

        /// <summary>
        /// Builds the copy with the public constructor, then sets position and fill colour before
        /// copying the node and place attributes.
        /// </summary>
        public override Element Clone(PetriNet containingNet)
        {
            Place newPlace = new Place(containingNet);
            newPlace.Coordinate = this.Coordinate;
            newPlace.FillColor = this.FillColor;
            newPlace.CopyAttributesFromOtherPlace(this);
            return newPlace;
        }
        /// <summary>
        /// Capacity is copied first so the counts are checked against the new limit. The
        /// InitialTokenCount setter ends by resetting TokenCount, so the copy finishes with the
        /// live count equal to the initial marking, not p's live count. A reference copying its
        /// own parent takes both counts as they are, since its setters would go to the parent and
        /// reset the parent's live count.
        /// </summary>
        public void CopyAttributesFromOtherPlace(Place p)
        {
            CopyAttributesFromOtherNode(p);
            Capacity = p.capacity;
            // The test compares object identity, so only the exact parent object takes the direct
            // field-copy path.
            if (this.ReferenceParent == p)
            {
                tokenCount = p.tokenCount;
                initialTokenCount = p.initialTokenCount;
                return;
            }
            // For any other source the setters run in turn, and TokenCount is refused silently if
            // it exceeds the capacity that applies.
            TokenCount = p.tokenCount;
            InitialTokenCount = p.initialTokenCount;
        }

        #endregion

        #region CAPACITY
        /// <summary>
        /// Each constructor starts with a fresh CapacityInt, so the capacity object exists before
        /// any setter reads it.
        /// </summary>
        private CapacityInt capacity;
        [Category("Operation")]
        [Description("Capacity of the place.")]
        [Editor(typeof(CapacityEditor), typeof(UITypeEditor))]
        public CapacityInt Capacity
        {
            get { return capacity; }
            // The new capacity is stored first so the clamping setters below check against it.
            // Example: 7 tokens, initial marking 6, new capacity 5: TokenCount drops to 5, then
            // InitialTokenCount drops to 5 and resets TokenCount to 5. An unlimited capacity
            // leaves both counts alone.
            set 
            {
                capacity = value;
                if (!capacity.IsUnlimited)
                {
                    //A TokenCount-ot módosítom, hiszen amikor a grafikán ezt a kiterjesztett Place-t szerkesztjük,
                    //akkor ez az objektum jeleníttetik meg a PropertyGridban, annak TokenCount tulajdonságának
                    //Editorral történő szerkesztésekor  pedig elõször ellenõrzésre kerül hogy a TokenCount értéke
                    //nem nagyobb-e a kapacitásnál
                    if (TokenCount > capacity.Value)
                        TokenCount = capacity.Value;
                    // This runs even after TokenCount was just clamped, and because the
                    // InitialTokenCount setter resets TokenCount, the live count ends at the
                    // initial marking whenever the initial marking is reduced.
                    if (InitialTokenCount > capacity.Value)
                        InitialTokenCount = capacity.Value;
                }
                    
            }
        }
        #endregion
        
        #region TOKEN COUNT

        /// <summary>
        /// Live marking; for places linked by references, each member's field holds the same value,
        /// kept in step by the setter below.
        /// </summary>
        private int tokenCount;
        public delegate void TokenCountChangedHandler(Place place);
        /// <summary>
        /// NonSerialized on the backing field keeps subscribers out of binary serialization of the
        /// place.
        /// </summary>
        [field: NonSerialized]
        public event TokenCountChangedHandler TokenCountChanged;

        /// <summary>
        /// Hidden from the PropertyGrid, where only InitialTokenCount is offered for editing.
        /// </summary>
        [Browsable(false)]
        public int TokenCount
        {
            get { return tokenCount; }
            // An equal value returns before any check, so no event fires. Negatives become 0, and
            // a value above the applicable capacity is dropped silently without an event. Example:
            // a child whose parent has capacity 3, asked for 4, stays unchanged even if the
            // child's own Capacity is unlimited.
            set
            {
                if (value == tokenCount)
                    return;
                if (value < 0)
                    value = 0;

                //csak akkor tesszük bele a token-t,ha a hely nem kerül túlcsordulásba
                if (this.HasParentReference() && !((Place)this.ReferenceParent).Capacity.IsUnlimited)
                {
                    if (((Place)this.ReferenceParent).Capacity.Value < value)
                        return;
                }
                else if(!this.HasParentReference() && !Capacity.IsUnlimited && Capacity.Value < value)
                    return;

                //ha (ref. place)-e van referencia csomopont akkor értéke mindig
                // a csomópont objektum (aminek van referenciája) azonos
                if (this.HasReference())
                {
                    if (this.HasChildReferences())
                    {
                        // The parent writes the children's fields directly rather than through
                        // their setters, so children do not re-enter this setter or raise their
                        // own TokenCountChanged.
                        tokenCount = value;
                        //ha ez a csomópont aminek referenciája van
                        //akkor az értéket dobjuk a childRefs listájára hogy beállítsa
                        //nem törõdve azzal hogy az melyik objektum (akarhány child lehet)
                        foreach (Node temp in childReferences)
                        {
                            ((Place)temp).tokenCount = value;
                        }
                    }
                    else if (this.HasParentReference())
                    {
                        //ha gyermek akkor a szülõt hívjuk meg
                        //ekkor viszont a szülõben végül is ugyanez z egész fog végbemenni
                        //azzal a módosítással hogy ez már nem szülõ lesz és nem ág hanem csak maga a csomópont
                        ((Place)this.ReferenceParent).TokenCount = value; 
                    }
                }
                else
                {
                    // A place without references stores only its own field.
                    tokenCount = value;
                }

                // When a child started the change, the parent's setter has already raised the
                // parent's event and this raises the child's; the other children raise none.
                if (TokenCountChanged != null)
                    TokenCountChanged(this);
            }
        }

        #endregion

        #region TOKEN COUNT INIT

        /// <summary>
        /// Marking shown in the PropertyGrid as Tokens and saved to PNML. Unlike TokenCount it has
        /// no equality short-cut, so assigning the same value still resets the live count.
        /// </summary>
        private int initialTokenCount;
        [Category("Operation")]
        [Description("Initial token count.")]
        [DisplayName("Tokens")]
        public int InitialTokenCount
        {
            get { return initialTokenCount; }
            // Negative input becomes 0. Over-capacity input shows a message box and returns before
            // anything changes, including the live count.
            set
            {
                if (value < 0)
                    value = 0;

                //csak akkor tesszük bele a token-t,ha a hely nem kerül túlcsordulásba
                if(this.HasParentReference() && !((Place)this.ReferenceParent).Capacity.IsUnlimited)
                {  
                    if(((Place)this.ReferenceParent).Capacity.Value < value)
                    {
                       MessageBox.Show("Too much token in this place!");
                       return; 
                    }
                }
                else if (!this.HasParentReference() && !Capacity.IsUnlimited && Capacity.Value < value)
                {
                    MessageBox.Show("Too much token in this place!");
                    return;
                }

                //ha (ref. place)-e van referencia csomopont akkor értéke mindig
                // a csomópont objektum (aminek van referenciája) azonos
                if (HasReference())
                {//ha szülõ (akinek vannak gyermekei)
                    // Same propagation as TokenCount: the parent stores the value in its own field
                    // and in each child's field directly.
                    if (this.HasChildReferences())
                    {
                        //ez a szülõ használja magát értéknek mint ahogy csak õ magára funkcionálna
                        initialTokenCount = value;
                        //ha ez a csomópont aminek referenciája van
                        //akkor az értéket dobjuk a childRefs listájára hogy beállítsa
                        //nem törõdve azzal hogy az melyik objektum (akarhány child lehet)
                        foreach (Node temp in childReferences)
                        {
                            ((Place)temp).initialTokenCount = value;
                        }
                    }
                    //ha gyermek
                    else if (this.HasParentReference())
                    {
                        //ha gyermek akkor a szülõt hívjuk meg
                        //ekkor viszont a szülõben végül is ugyanez z egész fog végbemenni
                        //azzal a módosítással hogy ez már nem szülõ lesz és nem ág hanem csak maga a csomópont
                        ((Place)this.ReferenceParent).InitialTokenCount = value; 
                    }
                }
                //ha nem referencia csomópont akkor gondolatban önmagát hívjuk meg
                //mert jelen esetben saját adatait kezeli 
                    else
                {
                        initialTokenCount = value;
                 }
                   // Runs after every accepted assignment, so loading, copying or editing a
                   // marking restarts the live count from it. For a child this goes through the
                   // parent again and updates the whole group.
                   TokenCount = InitialTokenCount;
                
            }
        }

        #endregion

        #region DRAW

        /// <summary>
        /// Draws one token as a 4-pixel dot centred on (x, y), outlined and filled in the same
        /// colour; the pen and brush are disposed on every call.
        /// </summary>
        private void DrawToken(GraphicsAdapter g, int x, int y, Color color)
        {
            SolidBrush tokenBrush = new SolidBrush(color);
            Pen tokenPen = new Pen(tokenBrush, 1);
            g.DrawEllipse(tokenPen, x - 2, y - 2, 4, 4);
            g.FillEllipse(tokenBrush, x - 2, y - 2, 4, 4);
            tokenPen.Dispose();
            tokenBrush.Dispose();
        }
        /// <summary>
        /// Design mode shows the initial marking, and every other mode shows the live count. The
        /// local shadows the field, which is why the field is read through this. One to four tokens
        /// are laid out as dots around the centre; five or more are shown as the number in Arial 8.
        /// </summary>
        private void DrawTokens(GraphicsAdapter g, Color color, AppMode appMode)
        {
            int tokenCount = appMode==AppMode.DesignMode ? initialTokenCount : this.tokenCount; 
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
                // Three tokens form a triangle: two dots 2 pixels above the centre and one 4
                // pixels below it.
                case 3:
                    DrawToken(g, Coordinate.X - 4, Coordinate.Y - 2, color);
                    DrawToken(g, Coordinate.X + 4, Coordinate.Y - 2, color);
                    DrawToken(g, Coordinate.X, Coordinate.Y + 4, color);
                    break;
                // Four tokens form a rectangle 8 pixels wide and 6 high around the centre.
                case 4:
                    DrawToken(g, Coordinate.X - 4, Coordinate.Y - 3, color);
                    DrawToken(g, Coordinate.X + 4, Coordinate.Y - 3, color);
                    DrawToken(g, Coordinate.X - 4, Coordinate.Y + 3, color);
                    DrawToken(g, Coordinate.X + 4, Coordinate.Y + 3, color);
                    break;
                // The text box spans X-9 to X+11 and Y-9 to Y+11, one pixel right of and below the
                // 20-pixel circle, so the number sits about a pixel off centre.
                default:
                    Font font = new Font("Arial", 8);
                    SolidBrush brush = new SolidBrush(color);
                    RectangleF rect = new RectangleF(Coordinate.X - 9, Coordinate.Y - 9, 20, 20);
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    g.DrawString(tokenCount.ToString(), font, brush, rect, stringFormat);
                    stringFormat.Dispose();
                    brush.Dispose();
                    font.Dispose();
                    break;
            }
        }
        /// <summary>
        /// Paints in layers: fill, then border with the optional capacity bar and tokens, then the
        /// name, then the selection square, with each layer drawn over the earlier ones.
        /// </summary>
        public override void Draw(GraphicsAdapter g, AppMode appMode, List<TransitionNode> EnabledTransitions)
        {
            // A custom visual pack, when set, overrides the place's own colours and selection
            // flags.
            VisualPack vp = customVP == null ? ownVP : customVP;

            #region FILL

            using (SolidBrush fillBrush = new SolidBrush(vp.FillColor))
                g.FillEllipse(fillBrush, Coordinate.X - 10, Coordinate.Y - 10, 20, 20);

            #endregion

            #region BORDER & TOKENS

            // Selection wins over highlight, and highlight wins over the normal border colour;
            // tokens use the same colour, so they change with it.
            Color brushcolor;
            if (vp.Selected)
                brushcolor = vp.SelectionColor;
            else if (vp.Highlighted)
                brushcolor = vp.HighlightColor;
            else
                brushcolor = vp.BorderColor;

            using (SolidBrush brush = new SolidBrush(brushcolor))
            using (Pen pen = new Pen(brush, 1))
            {
                g.DrawEllipse(pen, Coordinate.X - 10, Coordinate.Y - 10, 20, 20);
                // A short horizontal bar 8 pixels above the centre marks a limited capacity;
                // unlimited places have none.
                if(!Capacity.IsUnlimited)
                    g.DrawLine(pen, new Point(Coordinate.X - 5, Coordinate.Y - 8),new Point(Coordinate.X + 5, Coordinate.Y - 8));
                DrawTokens(g, brushcolor, appMode);
            }
            #endregion

            #region NAME

            // Names are drawn only when both the global ShowNames setting and this node's
            // NameVisible are true.
            if (VisualizeSettings.ShowNames && base.NameVisible)
                DrawName(g);

            #endregion

            #region SELECTION AREA

            // Filled last, so the 30-pixel square is painted over the circle, the tokens and any
            // part of the name inside it.
            if (vp.Selected && vp.MoreVisibleSelection)
                using (SolidBrush selectBrush = new SolidBrush(vp.SelectionBackgroundColor))
                    g.FillRectangle(selectBrush, Coordinate.X - 15, Coordinate.Y - 15, 30, 30);

            #endregion
        }

        #endregion

        #region DESCRIPTION

        public override string GetDescription()
        {
            return "Place ; " + Name;
        }

        #endregion

        #region KILL

        /// <summary>
        /// After the base kill, a child reference removes itself from its parent's list, so later
        /// token updates on the parent no longer write to it.
        /// </summary>
        public override void Kill()
        {
            base.Kill();

            if (HasParentReference())
                referenceParent.DeleteChildReference(this);
        }

        #endregion

        #region WRITE PNML

        //A grafikában való petrihálók elmentése PNML állományba
        public override void WritePNML(XmlWriter writer)
        {
            // Writes a PNML place with its name, initialMarking, graphics (position, and fill and
            // line colours as HTML colour strings), an optional standard capacity and a
            // toolspecific block. Only the initial marking is stored, so a reloaded place starts
            // with its live count equal to it.
            writer.WriteStartElement("place");
            writer.WriteAttributeString("id", Id);
            writer.WriteStartElement("name");
            writer.WriteElementString("text", this.Name);
            writer.WriteEndElement();
            writer.WriteStartElement("initialMarking");
            writer.WriteElementString("text", this.InitialTokenCount.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("graphics");
            writer.WriteStartElement("position");
            writer.WriteAttributeString("x", this.Coordinate.X.ToString());
            writer.WriteAttributeString("y", this.Coordinate.Y.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("fill");
            writer.WriteAttributeString("color", ColorTranslator.ToHtml(this.FillColor));
            writer.WriteEndElement();
            writer.WriteStartElement("line");
            writer.WriteAttributeString("color", ColorTranslator.ToHtml(this.BorderColor));
            writer.WriteEndElement();
            writer.WriteEndElement();
            // The standard capacity element is omitted for an unlimited place, while the
            // toolspecific capacity below is always written; the constructor falls back to that
            // value.
            if (!this.Capacity.IsUnlimited)
            {
                writer.WriteStartElement("capacity");
                writer.WriteElementString("text", this.Capacity.ToString());
                writer.WriteEndElement();
            }
            writer.WriteStartElement("toolspecific");
            writer.WriteAttributeString("tool", XmlHelper.ToolName);
            writer.WriteAttributeString("version", XmlHelper.ToolVersion.ToString());
            writer.WriteElementString("capacity", this.Capacity.ToString());
            WritePNMLTextAlign(writer);
            // bool.ToString writes True or False, which the PlaceNode constructor tests for the
            // letters rue.
            writer.WriteElementString("interface", this.Interface.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        #endregion

        #region RESET & OTHER M0

        /// <summary>
        /// Goes through the setter, so a reference group is reset as a whole and TokenCountChanged
        /// fires only if the count was different.
        /// </summary>
        public override void Reset()
        {
            TokenCount = InitialTokenCount;
        }
        #endregion
    }

    /// <summary>
    /// A second appearance of an existing place, linked to it through ReferenceParent and drawn
    /// with a VisualEdge; it shares the parent's marking through Place's setters.
    /// </summary>
    [Serializable]
    public class ReferencePlace : Place
    {
        /// <summary>
        /// Starts null; Kill and WritePNML dereference it as well as RefreshVisualEdgeDirection, so
        /// it must be assigned before any of them runs.
        /// </summary>
        private VisualEdge visualedge = null;
        public VisualEdge VisualEdge { get { return this.visualedge; } set { this.visualedge = value; } }

        #region CONSTRUCTORS

        /// <summary>
        /// The protected base constructor copies the parent's counts, and the copy call then brings
        /// over the node attributes and capacity of referencePlace.
        /// </summary>
        public ReferencePlace(PetriNet containingNet, Place referencePlace)
            : base(containingNet, referencePlace)
        {
            this.CopyAttributesFromOtherPlace(referencePlace);
        }

        #endregion

        #region CLONE

        public override Element Clone(PetriNet containingNet)
        {
            // The clone refers to the same parent place as this one, not to this reference, and
            // its VisualEdge starts null.
            ReferencePlace newReferencePlace = new ReferencePlace(containingNet, (Place)this.ReferenceParent);
            newReferencePlace.DeleteChildReference(this);
            return newReferencePlace;
        }

        #endregion
        /// <summary>
        /// An edge starting here sets hasOutput and an edge ending here sets hasInput. A self-loop
        /// counts only as starting here because of the else. VisualEdge must be set.
        /// </summary>
        public void RefreshVisualEdgeDirection()
        {
            bool hasInput = false;
            bool hasOutput = false;
            
             // Every element of the net is scanned, so the result reflects all edges present at
             // the time of the call.
             foreach (Element element in this.ContainingNet.Elements)
                   if ((element is Edge))
            {
                if ((element as Edge).Source == this)
                    hasOutput = true;
                else if ((element as Edge).Target == this)
                    hasInput = true;
            }
            this.VisualEdge.SetDirection(hasInput, hasOutput);
        }

        #region KILL

        /// <summary>
        /// The base kill detaches this reference from its parent; then the visual edge and every
        /// edge touching this place are killed.
        /// </summary>
        public override void Kill()
        {
            base.Kill();
            visualedge.Kill();

            // The loop runs over a copy, so it is unaffected if killing an edge changes
            // ContainingNet.Elements.
            List<Element> elementList = new List<Element>();
            elementList.AddRange(ContainingNet.Elements);

            foreach (Element element in elementList)
            {
                if (element is Edge)
                {
                    if ((element as Edge).Source == this || (element as Edge).Target == this)
                        element.Kill();
                }
            }
        }

        #endregion

        /// <summary>
        /// Fills in only the position and the text alignment; the constructor has already copied
        /// the other attributes from the referenced place.
        /// </summary>
        public void LoadPropertiesFromPNML(XmlNode xmlnode)
        {
            try
            {
                XmlElement posElem = xmlnode["graphics"];
                // A missing graphics or position element or a missing attribute throws and lands
                // in the catch, which puts the place at the origin.
                int x = int.Parse(posElem["position"].Attributes["x"].InnerText);
                int y = int.Parse(posElem["position"].Attributes["y"].InnerText);
                Coordinate = new System.Drawing.Point(x, y);
            }
            catch
            {
                Coordinate = new System.Drawing.Point(0, 0);
            }
            // Without a toolspecific node the current TextAlign is kept; with one, a missing or
            // unparsable textalign falls back to Bottom.
            XmlNode xn = XmlHelper.GetToolspecificNode(xmlnode.ChildNodes);
            if (xn != null)
            {
                if (xn["textalign"] != null)
                {
                    try
                    {
                        // Enum.Parse is case-sensitive here, so the text must match a Directions
                        // member name exactly.
                        TextAlign = (Directions)Enum.Parse(typeof(Directions),xn["textalign"].InnerText);
                    }
                    catch
                    {
                        TextAlign = Directions.Bottom;
                    }
                }
                else
                {
                    TextAlign = Directions.Bottom;
                }
            }
        }

        #region WRITE PNML

        public override void WritePNML(XmlWriter writer)
        {
            // Writes a referencePlace element with its own id and, as refid, the id of the visual
            // edge's place end. It then writes the position, the text alignment and the visual
            // edge's bend points, but no name, marking or capacity.
            writer.WriteStartElement("referencePlace");
            writer.WriteAttributeString("id", Id); // ez a mellyik place-nak a referenceja (ref id is fent)

            string refplaceId = this.VisualEdge.PlaceEnd.Id;
            writer.WriteAttributeString("refid", refplaceId);

            writer.WriteStartElement("graphics");
            writer.WriteStartElement("position");
            writer.WriteAttributeString("x", Coordinate.X.ToString());
            writer.WriteAttributeString("y", Coordinate.Y.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement(); // graphics

            writer.WriteStartElement("toolspecific");
            writer.WriteAttributeString("tool", XmlHelper.ToolName);
            writer.WriteAttributeString("version", XmlHelper.ToolVersion.ToString());
            WritePNMLTextAlign(writer);
            writer.WriteStartElement("visualedge");
            // Each bend point becomes a position element; with no points the visualedge element is
            // written empty.
            if (VisualEdge.Points.Count>0)
            {
                foreach (Point p in VisualEdge.Points)
                {
                    writer.WriteStartElement("position");
                    writer.WriteAttributeString("x", p.X.ToString());
                    writer.WriteAttributeString("y", p.Y.ToString());
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            writer.WriteEndElement();//toolspecific



            writer.WriteEndElement(); // set reference place
        }

        #endregion
    }
}
