/*
 * Arc of a Petri net that joins a source Node to a target Node, with a non-negative weight, an
 * inhibitor flag and a list of intermediate bend points. An edge is built either empty or from a
 * PNML arc element, resolving its endpoints through an id dictionary or the containing net, and it
 * writes itself back as PNML. The Source and Target setters keep each node's edge lists in step,
 * so assigning or nulling them is how the edge is attached and detached; Kill relies on this.
 * Drawing and all hit-testing work on the polyline from GetPointsForDrawing, which puts computed
 * node-boundary points around the stored bend points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;           /* References: System.Drawing.dll */
using System.Drawing.Drawing2D;
using System.Xml;               /* Reference: System.Xml.dll */
using System.Windows.Forms;
using System.ComponentModel;

namespace PetriNetBase
{
    [Serializable]
    public class Edge
        : Element
    {
        /// <summary>
        /// Static, so it is shared by all edges. Once the user answers Yes, the question is not
        /// asked again for the rest of the process.
        /// </summary>
        private static bool skipEdgesWithUnknownEnd = false;

        private Node source;          // Element from which the edge originates
        private Node target;          // Element to which the edge targets

        /// <summary>
        /// Zero is allowed and drawn dotted. During XML loading, a weight of zero also lets an edge
        /// with an unknown end be dropped instead of raising an error.
        /// </summary>
        private int weight;           // Weight of the edge
        /// <summary>
        /// Can only be switched on for place-to-transition edges; the Inhibitor setter enforces
        /// this.
        /// </summary>
        private bool inhibitor;
        /// <summary>
        /// Bend points between the two ends, in drawing order. The end points themselves are not
        /// stored; GetPointsForDrawing computes them from the nodes.
        /// </summary>
        private List<Point> points;

        /// <summary>
        /// Pen width for the line. Derived edge types can override it.
        /// </summary>
        protected virtual int lineWidth
        {
            get { return 1; }
        }

        public Edge(PetriNet containingNet)
            : base(containingNet)
        {
            this.source = null;
            this.target = null;
            this.weight = 1;            // Implicit weight
            this.inhibitor = false;
            this.points = new List<Point>();
        }

        /// <summary>
        /// idDict may be null; every endpoint is then looked up through the containing net.
        /// </summary>
        public Edge(PetriNet containingNet, XmlNode xmlnode, Dictionary<string, Node> idDict)
            : base(containingNet, xmlnode)
        {
            this.source = null;
            this.target = null;
            this.weight = 1;            // Implicit weight
            this.inhibitor = false;
            this.points = new List<Point>();

            try
            {
                // The weight is read from the tool-specific block first, and a PNML inscription
                // overrides it if both exist. Any parse failure is swallowed, leaving the previous
                // value or the default 1, and a negative number is ignored by the setter.
                XmlNode mainToolSpecificNode = XmlHelper.GetToolspecificNode(xmlnode.ChildNodes);
                if (mainToolSpecificNode != null)
                {
                    this.Weight = int.Parse(mainToolSpecificNode["weight"].InnerText);
                }
            }
            catch { }

            try
            {
                XmlElement inscriptionNode = xmlnode["inscription"];
                if (inscriptionNode != null)
                {
                    string inscriptionText = XmlHelper.GetTextOrValue(inscriptionNode);
                    if (inscriptionText != null)
                    {
                        this.Weight = int.Parse(inscriptionText);
                    }
                }
            }
            catch { }

            // Set the start point
            Node sourceBuf = null;
            Node targetBuf = null;

            string sourceId = xmlnode.Attributes["source"].InnerText;
            // The dictionary is tried first. The net's GetNodeById is used only when the
            // dictionary has no match.
            if (idDict != null) idDict.TryGetValue(sourceId, out sourceBuf);

            if (sourceBuf == null && !containingNet.GetNodeById(sourceId, out sourceBuf))
            {
                // An unresolved end is an error for a weighted edge. A weight-zero edge is instead
                // killed and the constructor returns early, leaving the edge without source,
                // target or bend points.
                if (this.weight != 0)
                {
                    throw new PNException.PNInvalidArgumentException(PNException.PNException.Errors.UnknownEdgeSourceAtXmlLoad, String.Format("Unknown source ({0}) at edge {1}", sourceId, this.Id));
                }
                else
                {
                    this.Kill();
                    return;
                }
            }

            // Set the target point
            string targetId = xmlnode.Attributes["target"].InnerText;
            if (idDict != null) idDict.TryGetValue(targetId, out targetBuf);

            if (targetBuf == null && !containingNet.GetNodeById(targetId, out targetBuf))
            {
                if (this.weight != 0)
                {
                    throw new PNException.PNInvalidArgumentException(PNException.PNException.Errors.UnknownEdgeTargetAtXmlLoad, String.Format("Unknown target ({0}) at edge {1}", targetId, this.Id));
                }
                else
                {
                    this.Kill();
                    return;
                }
            }

            // Assigned through the properties so both nodes register this edge in their edge
            // lists.
            this.Source = sourceBuf;
            this.Target = targetBuf;

            try
            {
                XmlElement graphicsNode = xmlnode["graphics"];
                if (graphicsNode != null)
                {
                    foreach (XmlNode node in graphicsNode.ChildNodes)
                    {
                        if (node.LocalName == "position")
                        {
                            // Only position children become bend points. A malformed position ends
                            // the loop through the catch below, and the points read before it are
                            // kept.
                            points.Add(XmlHelper.GetPointFromNode(node));
                        }
                    }
                }
            }
            catch (Exception) { }

            XmlNode typeNode = xmlnode["type"];

            try
            {
                // The flag is set through the property after Source and Target, so the
                // place-to-transition check sees the resolved ends. If they do not match, a
                // message box appears and the flag stays false.
                if (typeNode != null && typeNode["text"].InnerText == "inhibitor")
                {
                    this.Inhibitor = true;
                }
            }
            catch (Exception) { }
        }

        private bool SkipEdgesWithUnknownEndQuestion()
        {
            // Asks only until the user answers Yes. A No leaves the flag false, so the next call
            // asks again.
            if (!skipEdgesWithUnknownEnd)
                skipEdgesWithUnknownEnd = MessageBox.Show("An edge has found with unknown source or target. Do you want to skip it?", "Unknown edge end has found", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

            return ((Edge.skipEdgesWithUnknownEnd));
        }

        public override Element Clone(PetriNet containingNet)
        {
            // The clone gets weight, fill colour and a copy of the bend-point list, but no Source
            // or Target, so the caller must connect it. The inhibitor field is set directly,
            // bypassing the property check, which would fail while both ends are still null.
            return new Edge(containingNet)
            {
                FillColor = this.FillColor,
                Weight = this.Weight,
                Points = new List<Point>(this.Points),
                inhibitor = this.Inhibitor
            };
        }

        [Browsable(false)]
        public Node Source
        {
            get
            {
                return source;
            }

            set
            {
                // The edge is detached from the old node's output edges before it is attached to
                // the new node, so the setter leaves it listed under one source at most. Assigning
                // null only detaches.
                if (source != null) source.RemoveOutputEdge(this);

                source = value;
                if (source != null) source.AddOutputEdge(this);
            }
        }

        [Browsable(false)]
        public Node RealSource
        {
            get
            {
                // Resolves a reference node to its parent, so an edge drawn from a reference node
                // reports the node it refers to. Source must be non-null here.
                if (source.HasParentReference())
                    return source.ReferenceParent;
                else
                    return source;
            }
        }


        [Browsable(false)]
        public Node Target
        {
            get
            {
                return target;
            }

            set
            {
                // Same detach-then-attach pattern as Source, using the target node's input edge
                // list.
                if (target != null) target.RemoveInputEdge(this);

                target = value;
                if (target != null) target.AddInputEdge(this);
            }
        }

        [Browsable(false)]
        public Node RealTarget
        {
            get
            {
                // Resolves a reference node to its parent, like RealSource. Target must be
                // non-null here.
                if (target.HasParentReference())
                    return target.ReferenceParent;
                else
                    return target;
            }
        }

        [Category("Operation"),
        Description("Weight of the edge (multiplicity).")]
        public virtual int Weight
        {
            get
            {
                return weight;
            }

            set
            {
                // Negative values are ignored and the old weight is kept. Zero is accepted.
                if (value < 0) return;
                weight = value;
            }
        }

        public void CopyAttributesFromOtherEdge(Edge e)
        {
            // Base attributes are copied first, then weight and inhibitor. Inhibitor goes through
            // its setter, so it is refused with a message if this edge's own ends are not
            // place-to-transition.
            CopyAttributesFromOtherElement(e);

            this.Weight = e.Weight;
            this.Inhibitor = e.Inhibitor;
        }


        [Category("Operation"),
        Description("Sets whether the edge is inhibitor.")]
        public virtual bool Inhibitor
        {
            get
            {
                return inhibitor;
            }

            set
            {
                if (value)
                {
                    // Only switching the flag on is checked; clearing it always succeeds. An
                    // unconnected end fails the check, because null is neither a Place nor a
                    // Transition.
                    if (!(this.source is Place) || !(this.target is Transition))
                    {
                        MessageBox.Show("Inhibitor edge must start on a place and must end on a transition.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return;
                    }
                }
                inhibitor = value;
            }
        }

        [Category("Design"),
        Description("Intermediate points of the edge."),
        MergableProperty(false),
        Editor(typeof(PointCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public List<Point> Points
        {
            get
            {
                return points;
            }
            set
            {
                // Stores the given list itself, not a copy.
                points = value;
            }
        }

        protected void DrawEndArrow(GraphicsAdapter g, Pen pen, Point linePoint1, Point linePoint2)
        {
            // Builds an arrowhead pointing right at linePoint2, then rotates it to the segment's
            // direction. With a size of 10, the wings start at (x-10, y+6) and (x-10, y-6) before
            // rotation.
            float size = VisualizeSettings.EdgeArrowSize;
            float heightSize = size * 0.6f;

            // Define endpoint with orientation to left (\ and |below|)
            PointF p1 = new PointF(linePoint2.X - size, linePoint2.Y + heightSize);
            PointF p2 = new PointF(linePoint2.X - size, linePoint2.Y - heightSize);
            PointF[] tmp = new PointF[] { p1, linePoint2, p2 };

            // Define rotate angle
            float rotateAngle = (float)(Math.Atan2(linePoint2.Y - linePoint1.Y, linePoint2.X - linePoint1.X) * 180 / Math.PI);

            // Transform endpoint
            using (Matrix matrix = new Matrix())
            {
                matrix.RotateAt(rotateAngle, linePoint2);
                matrix.TransformPoints(tmp);
            }

            // Draw new transformed endpoint
            g.DrawLines(pen, tmp);
        }

        protected void DrawEndCircle(GraphicsAdapter g, Pen pen, Brush brush, Point linePoint1, Point linePoint2)
        {
            // Puts the centre 5 px back from the tip along the segment. The 8 px circle (radius 4)
            // therefore ends 1 px short of the node boundary.
            PointF p1 = new PointF(linePoint2.X - 4f - 1, linePoint2.Y);
            PointF[] tmp = new PointF[] { p1 };

            float rotateAngle = (float)(Math.Atan2(linePoint2.Y - linePoint1.Y, linePoint2.X - linePoint1.X) * 180 / Math.PI);

            using (Matrix matrix = new Matrix())
            {
                matrix.RotateAt(rotateAngle, linePoint2);
                matrix.TransformPoints(tmp);
            }

            p1 = tmp[0];
            // Filled with the given brush first and then outlined, so the outline stays visible.
            g.FillEllipse(brush, p1.X - 4f, p1.Y - 4f, 8, 8);
            g.DrawEllipse(pen, p1.X - 4f, p1.Y - 4f, 8, 8);
        }

        protected List<Point> GetPointsForDrawing()
        {
            List<Point> linePoints = new List<Point>();

            // An edge missing either end yields an empty list.
            if (this.target == null || this.source == null) return linePoints; 

            foreach (Point p in points)
            {
                linePoints.Add(p);
            }
            
            // With no bend points, each end is clipped toward the other node's centre. Otherwise,
            // each end is clipped toward its nearest bend point: bends [A, B] give [source∩A, A,
            // B, target∩B]. With both ends set, the result always has at least two points.
            if (linePoints.Count == 0)
            {
                linePoints.Add(this.source.GetIntersection(this.target.Coordinate));
                linePoints.Add(this.target.GetIntersection(this.source.Coordinate));
            }
            else
            {
                linePoints.Insert(0, this.source.GetIntersection(linePoints[0]));
                linePoints.Add(this.target.GetIntersection(linePoints[linePoints.Count - 1]));
            }

            return linePoints;
        }
        
        public override void Draw(GraphicsAdapter g, AppMode appMode, List<TransitionNode> EnabledTransitions)
        {
            // An edge without both ends is killed and then reported with an exception instead of
            // being drawn.
            if (this.Source == null || this.Target == null)
            {
                this.Kill();
                throw new PetriNetBase.PNException.PNGUIException(PetriNetBase.PNException.PNException.Errors.EdgeBeingDrawnWithoutEnd, String.Format("Trying to draw edge {0} without end element.", this.Id));
            }

            // A custom visual pack, when set, takes the place of the edge's own.
            VisualPack vp = (this.customVP != null) ? this.customVP : this.ownVP;

            Color borderColor;
            // Selection colour takes priority over highlight colour, which takes priority over the
            // normal border colour.
            if (vp.Selected)
            {
                borderColor = vp.SelectionColor;
            }
            else
            {
                borderColor = vp.Highlighted ? vp.HighlightColor : vp.BorderColor;
            }

            List<Point> linePoints = this.GetPointsForDrawing();

            using (SolidBrush brush = new SolidBrush(borderColor))
            using (Pen pen = new Pen(brush, this.lineWidth))
            {
                // Weight-zero edges are drawn dotted.
                if (this.Weight == 0) pen.DashPattern = new float[] { 1.0f, 2.0f };

                using (SolidBrush selectionBackgroundBrush = new SolidBrush(vp.SelectionBackgroundColor))
                using (Pen selectionBackgroundPen = new Pen(selectionBackgroundBrush, 7f))
                {
                    g.DrawLines(pen, linePoints.ToArray());

                    for (int i = 0; i < linePoints.Count - 1; i++)
                    {
                        // The wide background stroke for a more visible selection is drawn per
                        // segment, only while the edge is selected.
                        if (vp.Selected && vp.MoreVisibleSelection)
                        {
                            g.DrawLine(selectionBackgroundPen, linePoints[i], linePoints[i + 1]);
                        }

                        //Draw edge section arrow excepted last section, last has always arrow
                        if ((VisualizeSettings.DrawEdgeSectionsArrowCap && !this.Inhibitor) || i == linePoints.Count - 2)
                        {
                            // Inhibitor edges get a white-filled circle instead of an arrow.
                            // Because of the condition above, they get it only on the last
                            // segment.
                            if (!this.Inhibitor)
                            {
                                this.DrawEndArrow(g, pen, linePoints[i], linePoints[i + 1]);
                            }
                            else
                            {
                                this.DrawEndCircle(g, pen, Brushes.White, linePoints[i], linePoints[i + 1]);
                            }
                        }
                    }
                }
            }

            // Draw weight of the edge if the edge is not implicit (weight is non-one)
            if (this.Weight > 1)
            {
                using (Font font = new Font("Arial", 8))
                using (SolidBrush brush = new SolidBrush(borderColor))
                using (SolidBrush backBrush = new SolidBrush(VisualizeSettings.EdgeWeightBackColor))
                {
                    // The label is placed on the first segment, which always exists because both
                    // ends are set at this point. The label text is centred on an 18 x 10
                    // background box.
                    PointF weightCenter = GeometryHelper.HalfOfSection(linePoints[0], linePoints[1]);
                    using (StringFormat stringFormat = new StringFormat())
                    {
                        stringFormat.Alignment = StringAlignment.Center;
                        stringFormat.LineAlignment = StringAlignment.Center;

                        g.FillRectangle(backBrush, weightCenter.X - 9, weightCenter.Y - 5, 18, 10);
                        g.DrawString(this.Weight.ToString(), font, brush, weightCenter, stringFormat);
                    }
                }
            }

            // Draw selection grips
            if (vp.Selected)
            {
                using (SolidBrush sb = new SolidBrush(Color.White))
                using (SolidBrush nsb = new SolidBrush(borderColor))
                using (Pen p = new Pen(nsb, 1f))
                {
                    // Grips are drawn only for interior points, which are the stored bend points,
                    // not the computed ends.
                    for (int i = 1; i < linePoints.Count - 1; i++)
                    {
                        Point coord = new Point(linePoints[i].X, linePoints[i].Y);

                        g.FillRectangle(sb, coord.X - 4, coord.Y - 4, 8, 8);
                        g.DrawRectangle(p, coord.X - 4, coord.Y - 4, 8, 8);
                    }
                }
            }

            // Clean memory
            linePoints.Clear();
        }

        /// <summary>
        /// Checks whether the specified point is in the drawn area of the edge except the specified connection point by its index. 
        /// This is used when editing (moving) end edge functionality.
        /// 
        /// Checks if the coordinate is next to the section of point that intersects circle with moving edge point (has same index as specified).
        /// </summary>
        /// <param name="MovingEdgePointIndex">The specified points index.</param>
        /// <param name="coord">A specified point.</param>
        /// <returns><see langword="true"/> if the specified point is in the drawn area of the edge except the specified connection point; otherwise <see langword="false"/>.</returns>
        public bool InOwnArea(int MovingEdgePointIndex, Point coord)
        {
            // Converts the bend index to its position in linePoints, where position 0 is the
            // source end. The two segments touching that point are skipped; for example, bend 0
            // becomes position 1, and segments 0 and 1 are skipped.
            MovingEdgePointIndex++;

            List<Point> linePoints = GetPointsForDrawing();

            for (int i = 0; i < MovingEdgePointIndex - 1; i++)
            {
                // 5 px is the hit tolerance used by every hit test in this class.
                if (GeometryHelper.LinePointDistance(linePoints[i], linePoints[i + 1], coord) < 5d) return true;
            }

            for (int i = MovingEdgePointIndex + 1; i < linePoints.Count - 1; i++)
            {
                if (GeometryHelper.LinePointDistance(linePoints[i], linePoints[i + 1], coord) < 5d) return true;
            }
            return false;
        }

        public override bool InSelectionArea(Point coord)
        {
            List<Point> linePoints = GetPointsForDrawing();

            // A bounding box with the same 5 px margin serves as a quick reject before the exact
            // per-segment distance test.
            int xMin = int.MaxValue;
            int yMin = int.MaxValue;
            int xMax = 0;
            int yMax = 0;

            for (int i = 0; i < linePoints.Count; i++)
            {
                Point point = linePoints[i];

                if (point.X < xMin) xMin = point.X;
                if (point.Y < yMin) yMin = point.Y;
                if (point.X > xMax) xMax = point.X;
                if (point.Y > yMax) yMax = point.Y;
            }

            if (coord.X < xMin - 5 || coord.Y < yMin - 5 || coord.X > xMax + 5 || coord.Y > yMax + 5) return false;

            for (int i = 0; i < linePoints.Count - 1; i++)
            {
                if (GeometryHelper.LinePointDistance(linePoints[i], linePoints[i + 1], coord) < 5d) return true;
            }

            return false;
        }


        public override bool InDrawingArea(Point coord)
        {
            return InSelectionArea(coord);
        }

        public override string GetDescription()
        {
            return "Edge ; " + this.Id;
        }

        public bool IsEdgePoint(Point coord, out int EdgePointIndex)
        {
            // Returns the first bend point within 4 px on both axes, a 9 x 9 square. Overlapping
            // points therefore resolve to the lower index.
            for (int i = 0; i < points.Count; i++)
            {
                if (Math.Abs(coord.X - points[i].X) <= 4)
                {
                    if (Math.Abs(coord.Y - points[i].Y) <= 4)
                    {
                        EdgePointIndex = i;
                        return true;
                    }
                }
            }
            EdgePointIndex = -1;
            return false;
        }

        public void MoveEdgePoint(int index, Point diff)
        {
            // Point is a struct, so a copy is changed and written back. Assigning points[index].X
            // directly would not compile.
            Point eP = points[index];

            eP.X += diff.X;
            eP.Y += diff.Y;
            points[index] = eP;
        }

        /// <summary>
        /// Calculates edge point index, that is first one of a segment where specified point is on. 
        /// </summary>
        /// <param name="coord">The specified point.</param>
        /// <returns>The index of an edge point, usable for adding new edge point.
        /// An index == -1 means that no edge point was found. This cannot occur due to the specified point must be on the existing edge.</returns>
        public int GetSegmentIndex(Point coord)
        {
            int position = -1;

            // Each segment is widened by a 10 px pen, about 5 px on each side, and the first
            // segment containing coord wins. The segment index is also the bend index to insert
            // at: with [source, b0, b1, target], segment 1 lies between b0 and b1, so inserting at
            // 1 splits it.
            using (SolidBrush sb = new SolidBrush(Color.Black))
            using (Pen p = new Pen(sb, 10f))
            {
                List<Point> linePoints = GetPointsForDrawing();

                for (int i = 0; i < linePoints.Count - 1; i++)
                {
                    using (GraphicsPath gp = new GraphicsPath())
                    {
                        gp.AddLine(linePoints[i], linePoints[i + 1]);
                        gp.Widen(p);
                        if (gp.IsVisible(coord))
                        {
                            position = i;
                            break;
                        }
                    }
                }

                linePoints.Clear();
            }

            return position;
        }

        /// <summary>
        /// Inserts edge point to existing edge.
        /// </summary>
        /// <param name="SegmentIndex">The index, usable for adding new edge point.</param>
        /// <param name="coord">The specified point.</param>
        public void InsertEdgePoint(int SegmentIndex, Point coord)
        {
            // The last segment's index equals points.Count, so a click there appends.
            if (SegmentIndex < points.Count) points.Insert(SegmentIndex, coord);
            else points.Add(coord);
        }

        /// <summary>
        /// Deletes edge point.
        /// </summary>
        /// <param name="index">Index of the deleted edge point.</param>
        public void DeleteEdgePoint(int index)
        {
            Points.RemoveAt(index);
        }

        public override void WritePNML(XmlWriter writer)
        {
            writer.WriteStartElement("arc");
            writer.WriteAttributeString("id", this.Id);
            // The ids written here are the ones the loading constructor later resolves through
            // idDict or GetNodeById.
            writer.WriteAttributeString("source", this.Source.Id);
            writer.WriteAttributeString("target", this.Target.Id);

            writer.WriteStartElement("graphics");
            if (this.Points.Count > 0)
            {
                foreach (Point p in this.Points)
                {
                    writer.WriteStartElement("position");
                    writer.WriteAttributeString("x", p.X.ToString());
                    writer.WriteAttributeString("y", p.Y.ToString());
                    writer.WriteEndElement();
                }
            }


            writer.WriteStartElement("fill");
            writer.WriteAttributeString("color", ColorTranslator.ToHtml(this.FillColor));
            writer.WriteEndElement();


            writer.WriteStartElement("line");
            writer.WriteAttributeString("color", ColorTranslator.ToHtml(this.BorderColor));
            writer.WriteEndElement();

            writer.WriteEndElement();

            // Written only when the flag is set, in the type/text form the loading constructor
            // checks for.
            if (Inhibitor)
            {
                writer.WriteStartElement("type");
                writer.WriteElementString("text", "inhibitor");
                writer.WriteEndElement();
            }

            // The weight goes in the tool-specific block. When loading, a PNML inscription, if
            // present, overrides this value.
            writer.WriteStartElement("toolspecific");
            writer.WriteAttributeString("tool", XmlHelper.ToolName);
            writer.WriteAttributeString("version", XmlHelper.ToolVersion.ToString());
            writer.WriteElementString("weight", this.Weight.ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        public override bool InRectangle(Rectangle rect)
        {
            // An edge counts as inside only if every polyline point, ends included, lies inside
            // the rectangle. The first point outside ends the check.
            int xMin = rect.Location.X;
            int yMin = rect.Location.Y;
            int xMax = rect.Location.X - 5 + rect.Width;
            int yMax = rect.Location.Y - 5 + rect.Height;

            bool contains = true;

            List<Point> linePoints = GetPointsForDrawing();

            for (int i = 0; i < linePoints.Count; i++)
            {
                Point point = linePoints[i];
                if (point.X < xMin + 5 || point.X > xMax - 5 || point.Y < yMin + 5 || point.Y > yMax - 5)
                {
                    contains = false;
                    break;
                }
            }
            
            return contains;
        }

        public override void Move(Point diff)
        {
            // Only bend points move. The ends follow their nodes through GetPointsForDrawing.
            for (int i = 0; i < points.Count; i++)
            {
                Point p = points[i];
                p.X += diff.X;
                p.Y += diff.Y;
                points[i] = p;
            }
        }

        public bool InDrawingArea(Point coord, Node node)
        {
            List<Point> linePoints = GetPointsForDrawing();

            int xMin = int.MaxValue;
            int yMin = int.MaxValue;
            int xMax = 0;
            int yMax = 0;

            for (int i = 0; i < linePoints.Count; i++)
            {
                Point point = linePoints[i];

                if (point.X < xMin) xMin = point.X;
                if (point.Y < yMin) yMin = point.Y;
                if (point.X > xMax) xMax = point.X;
                if (point.Y > yMax) yMax = point.Y;
            }

            if (coord.X < xMin - 5 || coord.Y < yMin - 5 || coord.X > xMax + 5 || coord.Y > yMax + 5) return false;

            int startIndex = 0;
            int endIndex = linePoints.Count - 1;

            // Segments attached to the given node are left out of the test. With no bend points
            // and node as the source, no segment is tested and the result is false.
            if (node == this.source) startIndex = 1;
            if (node == this.target) endIndex = linePoints.Count - 2;

            for (int i = startIndex; i < endIndex; i++)
            {
                if (GeometryHelper.LinePointDistance(linePoints[i], linePoints[i + 1], coord) < 5d) return true;
            }

            return false;
        }

        public override void Kill()
        {
            
            // Base cleanup runs first. The node unlinking after it is wrapped in a try block, so a
            // failure there still lets the ends be cleared.
            base.Kill();

            try
            {
                // The edge is removed from transition edge lists through the Transition type
                // before the ends are nulled.
                if (this.source != null && this.source is Transition) (this.source as Transition).RemoveOutputEdge(this);
                if (this.target != null && this.target is Transition) (this.target as Transition).RemoveInputEdge(this);

                if (this.source is ReferencePlace || this.target is ReferencePlace)
                {
                    ReferencePlace rp = null;
                    if (this.source is ReferencePlace) rp = this.source as ReferencePlace;
                    else rp = this.target as ReferencePlace;

                    // A reference place at either end refreshes its edge direction. If both ends
                    // are reference places, only the source is refreshed.
                    rp.RefreshVisualEdgeDirection();
                }
            }
            catch { }
            
            // Nulling both ends through the setters removes this edge from the edge lists of any
            // nodes still attached.
            this.Source = this.Target = null;
        }
    }
}
