using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.ComponentModel;
using PetriNetBase.PNException;
using System.Text.RegularExpressions;

namespace PetriNetBase
{
    /// <summary>
    /// Represents a place or a transition.
    /// </summary>
    [Serializable]
    [DefaultProperty("Name")]
    public abstract class Node : Element
    {
        protected string name;
        private Point coordinate;
        protected List<Node> childReferences;
        protected Node referenceParent;

        /// <summary>
        /// Get the intersection of a line from the center of the node to a given point with its border.
        /// </summary>
        /// <param name="coord">Coordinate of endpoint.</param>
        /// <returns>Intersection with the node's border.</returns>
        public abstract Point GetIntersection(Point coord);

        /// <summary>
        /// Anchored with one-or-more, so a name must be non-empty and built only from word
        /// characters and the listed punctuation; spaces are not allowed.
        /// </summary>
        private static Regex nodeNameRegex = new Regex(@"^[\d\w_\-.?/\\%{}""\$'*+,:;@`~]+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Check if a name is valid for a node.
        /// </summary>
        /// <param name="name">Name candidate to check.</param>
        /// <returns>True if it is.</returns>
        public static bool CheckNodeName(string name)
        {
            return nodeNameRegex.IsMatch(name);
        }

        /// <summary>
        /// Repair a node name, make it satisfy the format.
        /// </summary>
        /// <param name="name">Name to maintain.</param>
        /// <returns>Repaired name.</returns>
        public static string RepairNodeName(string name)
        {

            for (int i = 0; i < name.Length; i++)
            {
                if (!nodeNameRegex.IsMatch(name[i].ToString()))
                {
                    // Replace swaps every occurrence of the bad character, so later copies are
                    // fixed in one pass; the result has the same length, so the index stays valid.
                    // Example: "a b c" becomes "a_b_c" when i reaches the first space.
                    name = name.Replace(name[i], '_');
                }
            }
            // An empty name passes the loop untouched but fails the "+" in the pattern, so an
            // empty input always ends in this exception.
            if (!CheckNodeName(name))
            {
                throw new PNSyntaxErrorException(-1, "Unable to repair the following node name: " + name);
            }
            return name;
        }

        protected bool nameVisible = true;
        protected Directions textAlign = Directions.Bottom;

        /// <summary>
        /// Create a node under specific container.
        /// </summary>
        /// <param name="containingNet">Container PN.</param>
        public Node(PetriNet containingNet)
            : base(containingNet)
        {
            name = "";
            coordinate = new Point(0, 0);
            childReferences = new List<Node>();
            referenceParent = null;
        }

        /// <summary>
        /// Create a new node from PNML ElementXML.
        /// </summary>
        /// <param name="containingNet">Container PN.</param>
        /// <param name="xmlnode">From-XML-node.</param>
        public Node(PetriNet containingNet, XmlNode xmlnode)
            : base(containingNet, xmlnode)
        {
            childReferences = new List<Node>();
            referenceParent = null;

            // A name read from the file is repaired, not rejected. RepairNodeName still throws
            // PNSyntaxErrorException when the text is empty.
            if (xmlnode["name"] != null)
            {
                name = RepairNodeName(XmlHelper.GetTextOrValue(xmlnode["name"]));
            }
            else
            {
                // The fallback name passes the pattern, because "/" and "_" are allowed
                // characters.
                name = "N/A_in_EPNML";
            }
            try
            {
                XmlNode graphicsNode = xmlnode["graphics"];
                if (graphicsNode != null)
                {
                    // A missing position element or x/y attribute, or text that is not an integer,
                    // throws here. The catch below then puts the node at the origin.
                    int x = int.Parse(graphicsNode["position"].Attributes["x"].InnerText);
                    int y = int.Parse(graphicsNode["position"].Attributes["y"].InnerText);
                    // Goes through the property so that subclasses see the same path as
                    // interactive edits.
                    Coordinate = new Point(x, y);
                }
                else
                {
                    Coordinate = new Point(0, 0);
                }
            }
            catch
            {
                Coordinate = new Point(0, 0);
            }

            // Without a toolspecific block, textAlign and nameVisible keep their field defaults,
            // Bottom and true.
            XmlNode xToolspecificnode = XmlHelper.GetToolspecificNode(xmlnode.ChildNodes);
            if (xToolspecificnode != null)
            {
                if (xToolspecificnode["textalign"] != null)
                {
                    try
                    {
                        // Enum.Parse is case-sensitive here. An unknown name or a number outside
                        // the enum falls back to Bottom. A numeric string that is not a named
                        // value is still accepted.
                        TextAlign = (Directions)(Enum.Parse(typeof(Directions), xToolspecificnode["textalign"].InnerText));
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
                if (xToolspecificnode["textvisible"] != null)
                {
                    try
                    {
                        // Only the exact text "false" hides the name; a missing attribute, "False"
                        // or any other value shows it.
                        if (xToolspecificnode["textvisible"].GetAttribute("visible") == "false")
                        {
                            NameVisible = false;
                        }
                        else
                        {
                            NameVisible = true;
                        }
                    }
                    catch
                    {
                        /* Dont care at all */
                    }
                }
                else
                {
                    NameVisible = true;
                }
            }
        }

        /// <summary>
        /// Create a node reference.
        /// </summary>
        /// <param name="containingNet">Container PN.</param>
        /// <param name="referenceParent">Reference parent node.</param>
        public Node(PetriNet containingNet, Node referenceParent)
            : base(containingNet)
        {
            name = "";
            coordinate = new Point(0, 0);
            // A reference has a null child list, not an empty one, so AddChildReference refuses to
            // nest references under it.
            childReferences = null;
            this.referenceParent = referenceParent;
        }

        /// <summary>
        /// Get/Set the name of the element.
        /// </summary>
        [Description("Name of the element."), Category("Identity"), MergableProperty(false)]
        public string Name
        {
            get
            {
                if (HasParentReference())
                {
                    return referenceParent.Name;
                }
                else
                {
                    return name;
                }
            }
            set
            {
                // An invalid value is dropped without notice. The old name stays and NameVisible
                // is not touched.
                if (!CheckNodeName(value))
                {
                    return;
                }
                // Any accepted rename makes the name visible again, even if it was hidden before.
                NameVisible = true;

                // A reference stores no name of its own. The rename goes to the parent, which then
                // pushes it down to all of its children.
                if (HasParentReference())
                {
                    referenceParent.Name = value;
                }
                else if (HasChildReferences())
                {
                    name = value;
                    foreach (Node child in childReferences)
                    {
                        // Writes the field directly, which skips the child's own setter and its
                        // check for a parent reference.
                        child.name = value;
                    }
                }
                else
                {
                    name = value;
                }
            }
        }

        /// <summary>
        /// Get hierarchical name of the node.
        /// </summary>
        [Browsable(true)]
        public string HierarchicalName
        {
            get
            {
                // A net with no name gives ".Name".
                return (ContainingNet.Name??"") + "." + Name;
            }
        }

        /// <summary>
        /// Get/Set text align mode.
        /// </summary>
        [Description("Align of text (name, etc.)"), Category("Design"), DisplayName("Text align"), MergableProperty(true)]
        public Directions TextAlign
        {
            get
            {
                return textAlign;
            }
            set
            {
                // Changing the alignment of a hidden name makes it visible again. Setting the same
                // value leaves visibility alone.
                if (value != textAlign && !NameVisible)
                {
                    NameVisible = true;
                }
                textAlign = value;
            }
        }

        /// <summary>
        /// Get/Set coordinate.
        /// </summary>
        [Description("Coordinate of the element."), Category("Design"), MergableProperty(false)]
        public Point Coordinate
        {
            get
            {
                return coordinate;
            }
            set
            {
                coordinate = value;
            }
        }

        /// <summary>
        /// Get/Set ReferenceParent node.
        /// </summary>
        [Browsable(false)]
        public Node ReferenceParent
        {
            get
            {
                return referenceParent;
            }
            set
            {
                referenceParent = value;
            }
        }

        /// <summary>
        /// Get/Set whether the node name should be shown
        /// </summary>
        [Description("Determines if the name is visible or not."), DisplayName("Name visible"), Category("Design"), Browsable(true)]
        public bool NameVisible
        {
            get
            {
                return nameVisible;
            }
            set
            {
                nameVisible = value;
            }
        }

        /// <summary>
        /// Add a child reference to the node.
        /// </summary>
        /// <param name="node">Child reference node.</param>
        /// <returns>True if everything is fine.</returns>
        public bool AddChildReference(Node node)
        {
            // False means this node is itself a reference and cannot own children.
            if (childReferences == null)
            {
                return false;
            }

            childReferences.Add(node);
            return true;
        }

        /// <summary>
        /// Delete a child reference from node.
        /// </summary>
        /// <param name="node">Child reference node.</param>
        /// <returns>True if everything is fine.</returns>
        public bool DeleteChildReference(Node node)
        {
            if (childReferences == null)
            {
                return false;
            }

            return childReferences.Remove(node);
        }

        /// <summary>
        /// Delete all child references from this node.
        /// </summary>
        /// <returns>True if everything is fine.</returns>
        public bool DeleteChildReferences()
        {
            if (childReferences == null)
            {
                return false;
            }

            childReferences.Clear();
            return true;
        }

        /// <summary>
        /// Get all references.
        /// </summary>
        /// <returns>Child references.</returns>
        public List<Node> GetReferences()
        {
            // Returns the live list, or null for a reference; callers must check for null and can
            // change the list directly.
            return childReferences;
        }

        /// <summary>
        /// Get whether the node has any reference.
        /// </summary>
        /// <returns>True if it has.</returns>
        public bool HasReference()
        {
            return HasChildReferences() || HasParentReference();
        }

        /// <summary>
        /// Get whether the node has child references.
        /// </summary>
        /// <returns>True if it has.</returns>
        public bool HasChildReferences()
        {
            return childReferences != null && childReferences.Count != 0;
        }

        /// <summary>
        /// Get whether the node has a parent reference.
        /// </summary>
        /// <returns>True if it has.</returns>
        public bool HasParentReference()
        {
            return referenceParent != null;
        }

        /// <summary>
        /// Check whether a coordinate is in the drawing area of this node.
        /// </summary>
        /// <param name="coord">Coordinate to check.</param>
        /// <param name="margin">Margin of drawing area. Radius of discs in visualElement.</param>
        /// <returns>True if they are.</returns>
        protected bool InDrawingArea(Point coord, int margin)
        {
            // The test uses a square of half-width margin around the center, not a circle, so
            // corners up to margin·√2 away still count.
            if (coord.X >= Coordinate.X - margin && coord.X <= Coordinate.X + margin &&
                coord.Y >= Coordinate.Y - margin && coord.Y <= Coordinate.Y + margin)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check whether the element is in a given rectangle.
        /// All nodes are taken as a point.
        /// </summary>
        /// <param name="rect">Given Rectangle.</param>
        /// <returns>True if it is in the rectangle.</returns>
        public override bool InRectangle(Rectangle rect)
        {
            int rectminx = rect.Location.X;
            int rectminy = rect.Location.Y;
            // Together with the ±10 below, a node is inside only if it lies at least 10 from the
            // left and top edges and at least 15 from the right and bottom edges. Example: for a
            // rectangle at (0,0) of size 100x100, X must be in [10, 85].
            int rectmaxx = rect.Location.X - 5 + rect.Width;
            int rectmaxy = rect.Location.Y - 5 + rect.Height;

            // The node is taken as a single point; its drawn size is not considered.
            return coordinate.X >= rectminx + 10 && coordinate.X <= rectmaxx - 10 &&
                coordinate.Y >= rectminy + 10 && coordinate.Y <= rectmaxy - 10;
        }

        /// <summary>
        /// Move the node by a given vector.
        /// </summary>
        /// <param name="diff">Move vector.</param>
        public sealed override void Move(Point diff)
        {
            // Changes the field in place. Point is a struct, so this needs the field; the property
            // would only return a copy.
            coordinate.X += diff.X;
            coordinate.Y += diff.Y;
        }

        /// <summary>
        /// Generate string (name) for the element.
        /// </summary>
        /// <returns>Generated string.</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Mark the element is killed.
        /// </summary>
        public override void Kill()
        {
            base.Kill();
            // The " (deleted)" suffix holds a space, which nodeNameRegex rejects, so the Name
            // setter leaves the name unchanged.
            Name = Name + " (deleted)";
        }

        /// <summary>
        /// Represent the name string format.
        /// </summary>
        /// <returns>Representation.</returns>
        protected StringFormat NameStringFormat()
        {
            StringFormat strFmt = new StringFormat();
            // The alignment is the opposite of the direction, so the text grows away from the
            // node. For example, Left uses Far, so the text ends at the anchor point left of the
            // node.
            switch (TextAlign)
            {
                case Directions.Left:
                    strFmt.Alignment = StringAlignment.Far;
                    strFmt.LineAlignment = StringAlignment.Center;
                    break;
                case Directions.Right:
                    strFmt.Alignment = StringAlignment.Near;
                    strFmt.LineAlignment = StringAlignment.Center;
                    break;
                case Directions.Top:
                    strFmt.Alignment = StringAlignment.Center;
                    strFmt.LineAlignment = StringAlignment.Near;
                    break;
                // Bottom and any other value fall back to text placed below the node.
                default:
                    strFmt.Alignment = StringAlignment.Center;
                    strFmt.LineAlignment = StringAlignment.Far;
                    break;
            }
            return strFmt;
        }

        /// <summary>
        /// Write textalign and textvisible tags.
        /// </summary>
        /// <param name="writer">Text-writer.</param>
        protected void WritePNMLTextAlign(XmlWriter writer)
        {
            writer.WriteElementString("textalign", TextAlign.ToString());
            writer.WriteStartElement("textvisible");
            writer.WriteAttributeString("visible", (NameVisible ? "true" : "false"));
            writer.WriteEndElement();

        }

        /// <summary>
        /// Write coordinate and colors to writer.
        /// </summary>
        /// <param name="writer">Text writer.</param>
        protected void WritePNMLPositionAndColor(XmlWriter writer)
        {
            writer.WriteStartElement("graphics");
            writer.WriteStartElement("position");
            // ToString uses the current culture. Deserialization uses int.Parse, which also
            // depends on the culture, so the same culture on both sides keeps the round trip
            // intact.
            writer.WriteAttributeString("x", Coordinate.X.ToString());
            writer.WriteAttributeString("y", Coordinate.Y.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("fill");
            writer.WriteAttributeString("color", ColorTranslator.ToHtml(FillColor));
            writer.WriteEndElement();
            writer.WriteStartElement("line");
            writer.WriteAttributeString("color", ColorTranslator.ToHtml(BorderColor));
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Write node name to writer.
        /// </summary>
        /// <param name="writer">Text writer.</param>
        protected void WritePNMLName(XmlWriter writer)
        {
            writer.WriteStartElement("name");
            writer.WriteElementString("text", Name);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Copy general attributes from an other node.
        /// </summary>
        /// <param name="n">Given node.</param>
        public void CopyAttributesFromOtherNode(Node n)
        {
            CopyAttributesFromOtherElement(n);
            // The name is set through the setter. If this node is a reference, the change goes to
            // its parent, and an invalid name is ignored.
            this.Name = n.Name;
            // Must come before NameVisible, because changing TextAlign can force visibility on.
            // Setting NameVisible last lets the source's value win.
            this.TextAlign = n.TextAlign;
            this.NameVisible = n.NameVisible;
        }

        List<Edge> inputEdges = new List<Edge>();
        List<Edge> outputEdges = new List<Edge>();

        /// <summary>
        /// Get input edges.
        /// </summary>
        [Browsable(false)]
        public virtual List<Edge> InputEdges
        {
            get { return inputEdges; }
        }
        /// <summary>
        /// Get output edges.
        /// </summary>
        [Browsable(false)]
        public virtual List<Edge> OutputEdges
        {
            get { return outputEdges; }
        }

        /// <summary>
        /// Add an input edge for this node
        /// </summary>
        /// <param name="edge">Input edge</param>
        public void AddInputEdge(Edge edge)
        {
            // Visual edges are never kept in the arc lists; MaintainIOEdges skips them too.
            if (edge is VisualEdge)
                return;
            if(this.HasParentReference())
            {
                // Arcs that touch a reference are stored on the parent, so the parent's lists hold
                // the arcs of all its copies and the reference's own lists stay empty.
                referenceParent.inputEdges.Add(edge);
                return;
            }
            inputEdges.Add(edge);
            
        }
        /// <summary>
        /// Add an output edge for this node
        /// </summary>
        /// <param name="edge">Output edge</param>
        public void AddOutputEdge(Edge edge)
        {
            if (edge is VisualEdge)
                return;
            if(this.HasParentReference())
            {
                referenceParent.outputEdges.Add(edge);
                return;
            }
            outputEdges.Add(edge);
        }
        /// <summary>
        /// Remove an input edge
        /// </summary>
        /// <param name="edge">Edge to remove</param>
        public void RemoveInputEdge(Edge edge)
        {
            if (edge is VisualEdge)
                return;
            if(this.HasParentReference())
            {
                referenceParent.inputEdges.Remove(edge);
                return;
            }
            inputEdges.Remove(edge);
        }
        /// <summary>
        /// Remove an output edge
        /// </summary>
        /// <param name="edge">Edge to remove</param>
        public void RemoveOutputEdge(Edge edge)
        {
            if (edge is VisualEdge)
                return;
            if(this.HasParentReference())
            {
                referenceParent.outputEdges.Remove(edge);
                return;
            }
            outputEdges.Remove(edge);
        }
        /// <summary>
        /// Rebuild the input/output edge lists from the containing net.
        /// </summary>
        public void MaintainIOEdges()
        {
            // The lists are rebuilt only for this node. Arcs that end on references of this node
            // are not added to the parent here, unlike in AddInputEdge.
            inputEdges.Clear();
            outputEdges.Clear();
            foreach (Element e in ContainingNet.Elements)
            {
                if (e is Edge && !(e is VisualEdge))
                {
                    Edge virEdge = e as Edge;
                    // A self-loop has this node as both source and target, so it lands in both
                    // lists.
                    if (virEdge.Target == this)
                        inputEdges.Add(virEdge);
                    if (virEdge.Source == this)
                        outputEdges.Add(virEdge);
                }
            }
        }
    }
}
