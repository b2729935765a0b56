/*
 * Models a Petri net transition that is either immediate, ranked by a positive priority, or timed,
 * driven by a Distribution that draws the logic time tau at which it becomes fireable. Priority
 * and Distrib are coupled through the shared priority field: a timed transition holds priority -1,
 * and setting a positive priority drops the distribution. The XML constructor reads the
 * toolspecific PNML block that WritePNML emits, so both must keep the same element names and
 * number format. ConnectedEdgesEnabled decides enabling from inhibitor, input and capacity rules,
 * and Fire moves tokens through the base class and then redraws or clears tau. Draw renders the
 * rectangle, a mark for timed transitions, and the name, command and condition text.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

namespace PetriNetBase
{
	/// <summary>
	/// Transition class represents transition in Petri net.
	/// Inherits from Node class.
	/// </summary>
	[Serializable()]
	public class Transition : TransitionNode
	{
		/// <summary>
		/// Creates instance of transition.
		/// </summary>
		/// <param name="containingNet">Containing net.</param>
        public Transition(PetriNet containingNet)
            : base(containingNet)
        {
            // A new transition starts immediate, with no distribution and the default positive
            // priority.
            priority = DEFAULT_PRIORITY;
        }

        /// <summary>
        /// Creates instance of transition - initializes with PNML information
        /// </summary>
        /// <param name="containingNet">Containing net.</param>
        /// <param name="xmlnode">PNML transition element</param>
        public Transition(PetriNet containingNet, XmlNode xmlnode)
            : base(containingNet, xmlnode)
            {
                // The tool-specific block holds the non-standard attributes; when it is absent the
                // transition keeps the defaults from the base constructors.
                XmlNode toolnode = XmlHelper.GetToolspecificNode(xmlnode.ChildNodes);
                if (toolnode != null)
                {
                    // Priority is read before the distribution: a positive Priority clears the
                    // distribution, while a later Distrib assignment sets priority to -1. A file
                    // written for a timed transition stores -1, which the setter ignores, so
                    // priority stays 100 until the distribution element sets it back to -1.
                    if (toolnode["priority"] != null)
                    {
                        this.Priority = int.Parse(toolnode["priority"].InnerText);
                    }
                    else
                    {
                        this.Priority = DEFAULT_PRIORITY;
                    }
                    if (toolnode["condition"] != null)
                    {
                        this.Condition = toolnode["condition"].InnerText;
                    }
                    if (toolnode["distribution"] != null)
                    {
                        // The type attribute must name a DistributionType member exactly;
                        // Enum.Parse throws on any other text.
                        string typetext = toolnode["distribution"].Attributes["type"].InnerText;
                        Distribution.DistributionType type = (Distribution.DistributionType)
                            Enum.Parse(typeof(Distribution.DistributionType), typetext);

                        string p1text = null;
                        string p2text = null;
                        if (toolnode["distribution"]["param1"] != null)
                        {
                            p1text = toolnode["distribution"]["param1"].InnerText;
                        }
                        if (toolnode["distribution"]["param2"] != null)
                        {
                            p2text = toolnode["distribution"]["param2"].InnerText;
                        }
                        // Commas are turned into dots before parsing with XmlHelper.ParseCulture,
                        // the same culture WritePNML formats the parameters with.
                        if (p1text != null)
                        {
                            p1text = p1text.Replace(",", ".");
                        }
                        if (p2text != null)
                        {
                            p2text = p2text.Replace(",", ".");
                        }

                        // Parameters that are absent stay 0 and are passed on only if the count
                        // below calls for them.
                        double p1 = 0, p2 = 0;
                        if (p1text != null)
                        {
                            p1 = double.Parse(p1text, XmlHelper.ParseCulture);
                        }
                        if (p2text != null)
                        {
                            p2 = double.Parse(p2text, XmlHelper.ParseCulture);
                        }

                        // Parameters are counted by position: param1 alone gives 1, both give 2,
                        // and param2 without param1 gives 0, so a lone param2 is treated as no
                        // parameters.
                        int paramcnt = 0;
                        if (p1text != null)
                        {
                            paramcnt = 1;
                        }
                        if (p1text != null && p2text != null)
                        {
                            paramcnt = 2;
                        }

                        // The count found must equal what the distribution type expects; for
                        // example, a type expecting 2 with only param1 present yields 1 and throws
                        // below. paramcnt is only ever 0, 1 or 2, so the switch always assigns
                        // Distrib when the counts match.
                        if (Distribution.GetParamNumber(type) == paramcnt)
                        {
                            switch (paramcnt)
                            {
                                case 0:
                                    this.Distrib = new Distribution(type);
                                    break;
                                case 1:
                                    this.Distrib = new Distribution(type, p1);
                                    break;
                                case 2:
                                    this.Distrib = new Distribution(type, p1, p2);
                                    break;
                            }
                        }
                        else
                        {
                            throw new ArgumentException("Distribution parameter error.");
                        }
                        // Reached only after Distrib was assigned, so it is non-null here. Only
                        // the exponential type reads the rate-function text.
                        if (this.Distrib.Type == Distribution.DistributionType.Exponential)
                        {
                            if (toolnode["distribution"]["rate-function"] != null)
                            {
                                this.Distrib.RateLinearCombination = toolnode["distribution"]["rate-function"].InnerText;
                            }
                        }
                    }
                }
            }		

		#region Implementation of Element

        /// <summary>
        /// Clones transition.
        /// </summary>
        public override Element Clone(PetriNet containingNet)
		{
            // The distribution is copied rather than shared. Assigning it through Distrib sets
            // priority to -1 and draws a new tau against the target net's logic time. The -1 that
            // Priority returns for a timed source is ignored by the setter.
            return new Transition(containingNet)
			{
				Coordinate = this.Coordinate,
                Condition = this.Condition,
                Command = this.Command,
                FillColor = this.FillColor,
                Name = this.Name,
                Orientation = this.Orientation,
                Priority = this.Priority,
                ReferenceParent = this.ReferenceParent,

                Distrib = this.Distrib == null ? null : this.Distrib.Copy()
			};
        }
        #endregion
		#region Implementation of TransitionNode

        /// <summary>
        /// Returns true, if transition has sufficient tokens in preceding places.
        /// </summary>
        [Browsable(false)]
        public override bool ConnectedEdgesEnabled
        {
            // Enabling is decided in three stages, each run only while r is still true:
            // inhibitors, then input token demand, then output capacity.
            get
            {
                bool r = true;

                // inhibitor edges
                foreach (Edge e in InputEdges)
                {
                    // An inhibitor edge blocks the transition once its source place holds at least
                    // the edge weight; for example, weight 1 blocks as soon as the place holds any
                    // token.
                    if (e.Inhibitor && (e.Source as Place).TokenCount >= e.Weight)
                    {
                        r = false;
                    }
                }

                // input places
                Dictionary<Place, int> inputplaces = new Dictionary<Place, int>();

                if (r == true)
                {
                    // Weights of parallel normal edges from the same place are summed, so the
                    // place must cover the total. Two edges of weight 2 from a place with 3 tokens
                    // disable the transition, though each alone would pass.
                    foreach (Edge ie in this.InputEdges)
                    {
                        if (ie.Inhibitor == false)
                        {
                            Place p = ie.Source as Place;
                            if (inputplaces.ContainsKey(p))
                            {
                                inputplaces[p] += ie.Weight;
                                continue;
                            }
                            inputplaces.Add(p, ie.Weight);
                        }
                    }
                    foreach (KeyValuePair<Place, int> kvp in inputplaces)
                    {
                        if (kvp.Key.TokenCount < kvp.Value)
                            r = false;
                    }
                }

                // capacity of output places
                if (r == true)
                {
                    // Output weights are summed per target place in the same way; the
                    // remove-and-add below amounts to adding oe.Weight to the stored total.
                    Dictionary<Place, int> outputplaces = new Dictionary<Place, int>();

                    foreach (Edge oe in this.OutputEdges)
                    {
                        if (oe.Inhibitor == false)
                        {
                            Place p = oe.Target as Place;
                            if (outputplaces.ContainsKey(p))
                            {
                                int c = 0;
                                outputplaces.TryGetValue(p, out c);
                                outputplaces.Remove(p);
                                outputplaces.Add(p, c + oe.Weight);
                                continue;
                            }
                            outputplaces.Add(p, oe.Weight);
                        }
                    }

                    foreach (KeyValuePair<Place, int> kvp in outputplaces)
                    {
                        // Places with unlimited capacity cannot overflow and are skipped.
                        if (kvp.Key.Capacity.IsUnlimited)
                            continue;

                        // Tokens this transition takes from a place it also feeds are subtracted;
                        // TryGetValue leaves 0 for places that are not inputs. Example: capacity
                        // 4, 3 tokens, input weight 2 and output weight 2 give 3 + 2 - 2 = 3,
                        // which fits. Without the subtraction the check would see 5 and refuse.
                        int inpw = 0;
                        inputplaces.TryGetValue(kvp.Key, out inpw);

                        if (kvp.Key.TokenCount + kvp.Value - inpw > kvp.Key.Capacity.Value)
                            r = false;
                    }
                }
                
                return r;
            }
        }

        /// <summary>
        /// Executes fire operation on this transition.
        /// </summary>
        public override void Fire()
		{
                    // The base call moves the tokens and raises the firing events; enabling is
                    // re-evaluated only afterwards, on the new marking.
                    base.Fire();

                    // A timed transition that is still enabled after firing draws a new tau from
                    // the current logic time. Otherwise tau returns to the unset value
                    // int.MaxValue.
                    if (IsTimed)
                    {
                        if (ConnectedEdgesEnabled)
                        {
                            SetNewTau();
                        }
                        else
                        {
                            DeleteTau();
                        }
                    }
		}

		#endregion

		#region Visualization
		#endregion

        #region Properties

        #region Operation
        /// <summary>
        /// Gets or sets Priority.
        /// </summary>
        [Category("Operation")]
        [Description("Priority of transition.")]
        [ReadOnly(false)]
        public override int Priority
        {
            get
            {
                return priority;
            }
            set
            {
                // Zero and negative values are ignored, so -1 can never be set here. A positive
                // value makes the transition immediate by clearing the distribution field
                // directly. This bypasses the Distrib setter and leaves tau as it is, but IsTimed
                // turns false and Tau then reports 0.
                if (value > 0)
                {
                    priority = value;
                    distribution = null;
                }
            }
        }

        /// <summary>
        /// Free text shown in brackets under the transition and written to PNML; nothing in this
        /// class evaluates it.
        /// </summary>
        private string condition;
        /// <summary>
        /// Gets or sets Condition.
        /// </summary>
        [Category("Operation")]
        [Description("Condition assigned to the transition.")]
        [Browsable(false)]
        public string Condition
        {
            get
            {
                return condition;
            }
            set
            {
                condition = value;
            }
        }

        /// <summary>
        /// Null means immediate and non-null means timed; IsTimed, Tau, IsTauSet, SetNewTau and
        /// DeleteTau all depend on this field.
        /// </summary>
        private Distribution distribution = null;

        /// <summary>
        /// Gets or sets Delay.
        /// </summary>
        [Category("Operation")]
        [DisplayName("Distribution")]
        [Description("Probability distribution assigned to the transition.")]
        [Editor(typeof(DistributionEditor), typeof(UITypeEditor))]
        public Distribution Distrib
        {
            get
            {
                return distribution;
            }
            set
            {
                // The field is assigned before SetNewTau so that IsTimed is already true when the
                // new tau is drawn. Drawing tau reads ContainingNet.LogicTime, so the containing
                // net must be set.
                distribution = value;

                // v pripade ze se ma pouzit class Distribution
                if (value != null)
                {
                    // nastavi se priorita na -1
                    priority = -1;
                    SetNewTau();
                }
                else
                {
                    // zmena z timed na immediate
                    if (priority < 0)
                    {
                        priority = DEFAULT_PRIORITY;
                    }
                }
            }
        }

        #endregion

        #region Design

        /// <summary>
        /// Copies all important attributes from other transition
        /// </summary>
        public void CopyAttributesFromOtherTransition(Transition t)
        {
            // Distrib is copied only when the source has one, and Priority is assigned last. For
            // an immediate source, its positive priority clears any distribution this transition
            // had. For a timed source, the -1 is ignored and the copied distribution stays.
            this.CopyAttributesFromOtherNode(t);
            this.Command = t.Command;
            this.Condition = t.Condition;
            if (t.Distrib != null)
            {
                this.Distrib = t.Distrib.Copy();
            }
            this.Priority = t.Priority;
        }

        #endregion

        #endregion

        #region timed transition support

        /// <summary>
        /// int.MaxValue marks tau as unset; IsTauSet and DeleteTau rely on this value.
        /// </summary>
        private double tau = int.MaxValue;

        /// <summary>
        /// Time when transition will be fireable.
        /// </summary>
        [Category("Operation")]
        [DisplayName("Tau")]
        [Description("The logic time when the transition will be fireable.")]
        [Browsable(false)]
        public double Tau
        {
            get
            {
                // Immediate transitions report 0 whatever value is stored.
                if (IsTimed == false)
                {
                    return 0.0;
                }
                return this.tau;
            }
        }
        
        /// <summary>
        /// Sets logic time when will be fireable, using the assigned distribution.
        /// </summary>
        public void SetNewTau()
        {
            // Immediate transitions are left untouched. The new tau is the net's current logic
            // time plus one value drawn from the distribution; for example, time 10 and a draw of
            // 2.5 give 12.5.
            if (IsTimed)
            {
                tau = ContainingNet.LogicTime + distribution.GenerateValue();
            }
        }

        /// <summary>
        /// Removes logic time when transition will be fireable.
        /// </summary>
        public void DeleteTau()
        {
            // Resets tau to the unset value, and only for timed transitions.
            if (IsTimed)
            {
                tau = int.MaxValue;
            }
        }

        /// <summary>
        /// Returns true if Tau attribute is set.
        /// </summary>
        [Browsable(false)]
        public bool IsTauSet
        {
            get
            {
                // Both checks are needed, since a Priority change can drop the distribution while
                // tau is still set.
                return (tau < int.MaxValue) && IsTimed;
            }
        }

        /// <summary>
        /// Timed or immediate transition.
        /// In timed transitions tau (priority -1) must be set by SetNewTau.
        /// </summary>
        [Browsable(false)]
        public bool IsTimed
        {
            get
            {
                return distribution != null;
            }
        }
        #endregion

        /// <summary>
        /// Draws transition.
        /// </summary>
        /// <param name="g">Graphics.</param>
        /// <param name="appMode">Application mode.</param>
        public override void Draw(GraphicsAdapter g, AppMode appMode, List<TransitionNode> EnabledTransitions)
        {	
            // A custom visual pack, when present, overrides the node's own for colours and
            // selection state.
            VisualPack vp = (customVP == null) ? ownVP : customVP;

            // These are half extents, so vertical transitions are 10 by 20 pixels and horizontal
            // ones 20 by 10, the same box that InSelectionArea and GetRectPoints use.
            int xdist = (orientation == TransitionOrientation.Vertical) ? 5 : 10;
            int ydist = (orientation == TransitionOrientation.Vertical) ? 10 : 5;

            // fill transition with hatched brush if is transition enabled
            if (!EnabledTransitions.Contains(this))
            {
                // Transitions in the caller's enabled list get a red diagonal hatch over the fill
                // colour; all others get a solid fill.
                using (SolidBrush brush = new SolidBrush(vp.FillColor))
                {
                    g.FillRectangle(brush, Coordinate.X - xdist, Coordinate.Y - ydist, xdist * 2, ydist * 2);
                }
            }
            else
            {
                using (HatchBrush brush = new HatchBrush(HatchStyle.BackwardDiagonal, Color.Red, vp.FillColor))
                {
                    g.FillRectangle(brush, Coordinate.X - xdist, Coordinate.Y - ydist, xdist * 2, ydist * 2);
                }
            }

            // The border colour is chosen as selection first, then highlight, then the plain
            // border. An enabled transition does not use it and gets a 2-pixel red border instead.
            Color color;
            if (vp.Selected)
                color = vp.SelectionColor;
            else if (vp.Highlighted)
                color = vp.HighlightColor;
            else
                color = vp.BorderColor;

            // draw rectangle
            if (EnabledTransitions.Contains(this))
            {
                using (SolidBrush brush = new SolidBrush(Color.Red))
                {
                    using (Pen pen = new Pen(brush, 2))
                    {
                        g.DrawRectangle(pen, Coordinate.X - xdist, Coordinate.Y - ydist, xdist * 2, ydist * 2);
                    }
                }

            }
            else
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    using (Pen pen = new Pen(brush, 1))
                    {
                        g.DrawRectangle(pen, Coordinate.X - xdist, Coordinate.Y - ydist, xdist * 2, ydist * 2);
                    }
                }
            }

            // Timed transitions get a small T mark at the centre: a 4-pixel bar one pixel above
            // the centre and a 4-pixel stem going down from its middle.
            if (this.IsTimed)
            {
                //x
                using (SolidBrush brush = new SolidBrush(color))
                {
                    using (Pen pen = new Pen(brush, 1))
                    {
                        int size = 2;
                        int x = Coordinate.X;
                        int y = Coordinate.Y - size + 1;
                        g.DrawLine(pen, new Point(x - size, y), new Point(x + size, y));
                        g.DrawLine(pen, new Point(x, y), new Point(x, y + 2 * size));
                    }
                }
            }

            // Name and command text follow the global VisualizeSettings switches, and the
            // condition is drawn only together with commands.
            if (VisualizeSettings.ShowNames && this.NameVisible)
            {
                DrawName(g);
            }
            if (VisualizeSettings.ShowTransitionCommands)
            {
                DrawCommand(g);
                DrawCondition(g);
            }
            // The 30 by 30 selection backdrop is drawn after everything else, so it lies on top of
            // the transition.
            if (vp.Selected && vp.MoreVisibleSelection)
            {
                using (SolidBrush brush = new SolidBrush(vp.SelectionBackgroundColor))
                {
                    g.FillRectangle(brush, Coordinate.X - 15, Coordinate.Y - 15, 30.0f, 30.0f);
                }
            }
        }

        private void DrawCondition(GraphicsAdapter g)
        {
            // A null or empty condition draws nothing.
            if ((this.Condition == null) || (this.Condition.Length == 0))
            {
                return;
            }

            using (Font font = new Font("Courier", 7.0f, FontStyle.Italic))
            {
                using (SolidBrush brush = new SolidBrush(Color.DarkGreen))
                {
                    // The text is pushed below the name and command lines when those are shown: 10
                    // pixels, plus 15 for names, plus 15 for a non-null command. For example, with
                    // both shown it sits 40 below the centre, under the command that DrawCommand
                    // places at 25.
                    int hw = 10;
                    if (VisualizeSettings.ShowNames)
                        hw += 15;
                    if (VisualizeSettings.ShowTransitionCommands && this.Command != null)
                        hw += 15;
                    PointF coord = new Point(Coordinate.X + 1, Coordinate.Y + hw);
                    // The box is 80 by 20 and centred horizontally on the transition; the format
                    // centres the text across it and pins it to the top.
                    RectangleF rect = new RectangleF(
                        new PointF(coord.X - 40.0f, coord.Y), new SizeF(80.0f, 20.0f));
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Near;

                        g.DrawString("[" + this.Condition + "]", font, brush, rect, sf);
                    }
                }
            }
        }

        public override string GetDescription()
        {
            // A timed description adds the time left until tau and tau itself. When tau is unset,
            // the time left reads as int.MaxValue minus the logic time.
            if (this.distribution == null)
            {
                return "Transition ; " + Name;
            }
            else
            {
                return "Transition ; " + Name + ", fireable in " + (tau - ContainingNet.LogicTime).ToString() + " @" + tau.ToString();
            }
        }

        public List<Place> GetInputPlaces()
        {
            // Uses RealSource rather than Source and includes inhibitor edges; a place linked by
            // several edges appears once per edge.
            List<Place> inputPlaces = new List<Place>();
            foreach (Edge e in this.InputEdges)
            {
                if (e.RealSource is Place)
                {
                    inputPlaces.Add(e.RealSource as Place);
                }
            }

            return inputPlaces;
        }

        public List<Place> GetOutputPlaces()
        {
            // Works like GetInputPlaces over the output edges, using RealTarget, and keeps
            // duplicates.
            List<Place> outputPlaces = new List<Place>();
            foreach (Edge e in this.OutputEdges)
            {
                if (e.RealTarget is Place)
                {
                    outputPlaces.Add(e.RealTarget as Place);
                }
            }

            return outputPlaces;
        }

        public override void WritePNML(XmlWriter writer)
        {
            // Emits the standard PNML name and graphics elements, then a toolspecific block that
            // the XML constructors of this class and TransitionNode read back.
            writer.WriteStartElement("transition");
            writer.WriteAttributeString("id", Id);
            writer.WriteStartElement("name");
            writer.WriteElementString("text", this.Name);
            writer.WriteEndElement();
            writer.WriteStartElement("graphics");
            writer.WriteStartElement("position");
            writer.WriteAttributeString("x", Coordinate.X.ToString());
            writer.WriteAttributeString("y", Coordinate.Y.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("fill");
            writer.WriteAttributeString("color", System.Drawing.ColorTranslator.ToHtml(this.FillColor));
            writer.WriteEndElement();
            writer.WriteStartElement("line");
            writer.WriteAttributeString("color", System.Drawing.ColorTranslator.ToHtml(this.BorderColor));
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("toolspecific");
            writer.WriteAttributeString("tool", XmlHelper.ToolName);
            writer.WriteAttributeString("version", XmlHelper.ToolVersion.ToString());
            
            writer.WriteElementString("orientation", this.Orientation.ToString());
            // Timed transitions write priority -1; on load the Priority setter ignores it and the
            // distribution element restores it.
            writer.WriteElementString("priority", this.Priority.ToString());
            WritePNMLTextAlign(writer);
            writer.WriteElementString("important", this.Important.ToString());
            writer.WriteElementString("abnormal", this.Abnormal.ToString());
            if (this.distribution != null)
            {
                writer.WriteStartElement("distribution");
                writer.WriteAttributeString("type", this.distribution.Type.ToString());
                // A parameter is written only if the distribution names it, and always formatted
                // with XmlHelper.ParseCulture, to match the parsing on load.
                if (this.distribution.GetParamName(1) != null)
                {
                    writer.WriteElementString("param1", this.distribution.GetParam(1).ToString(XmlHelper.ParseCulture));
                }
                if (this.distribution.GetParamName(2) != null)
                {
                    writer.WriteElementString("param2", this.distribution.GetParam(2).ToString(XmlHelper.ParseCulture));    
                }

                if (this.distribution.Type == Distribution.DistributionType.Exponential)
                {
                    writer.WriteElementString("rate-function", this.distribution.RateLinearCombination);
                }
                writer.WriteEndElement();
            }
            // Condition and command elements are written whether or not they hold text.
            writer.WriteElementString("condition", this.Condition);            
            writer.WriteElementString("command", this.Command);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        public override void Reset()
        {
            // Reset only redraws tau against the current logic time; for immediate transitions
            // SetNewTau does nothing.
            SetNewTau();
        }
	}
}
