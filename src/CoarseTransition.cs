 /*
  * Draws, hit-tests and serializes a transition node that stands for a nested subnet; the node
  * keeps a reference to that subnet and forwards its Name to it. Drawing uses the custom visual
  * pack when one is set and otherwise the node's own. The border color goes by selection, then
  * highlight, then the plain border color, and the node is painted as a filled square with a
  * 20-pixel outer and a 16-pixel inner outline. Kill also takes the subnet out of its parent's
  * Subnets list. WritePNML emits a coarsetransition element with name, position, fill and line
  * colors and text alignment.
  */
 using System;
using System.Drawing;
using System.Collections.Generic;
using System.Xml;
 namespace PetriNetBase
{
    [Serializable]
    public class CoarseTransition : VisualNode
    {
        /// <summary>
        /// Half the side of the outer square in pixels; with 10 the square spans 20 pixels, and the
        /// same square bounds selection hits and edge intersections.
        /// </summary>
        private static int halfSizeOuter = 10;
		
        /// <summary>
        /// Half the side of the inner outline, 2 pixels inside the outer one, which gives the
        /// doubled border.
        /// </summary>
        private static int halfSizeInner = 8;
		/// <summary>
		/// Subnet this node represents; Name reads and writes its name, and Kill removes it from
		/// its parent.
		/// </summary>
		private PetriNet attachedNet;
		public static string ElementName()
		{
			return "Coarse transition";
		}
		
        public CoarseTransition(PetriNet containingNet, PetriNet attachedNet)
            : base(containingNet)
        {
            ContainingNet = containingNet;
			this.attachedNet = attachedNet;
        }

		/// <summary>
		/// The copy gets a new empty subnet of its own in the given net, since Name and Kill act
		/// on the attached subnet.
		/// </summary>
		public override Element Clone(PetriNet containingNet)
		{
			CoarseTransition newTransition = new CoarseTransition(containingNet, containingNet.AddSubnet());
			newTransition.Coordinate = this.Coordinate;
			newTransition.CopyAttributesFromOtherNode(this);
			return newTransition;
		}

		#region Properties
		public PetriNet AttachedNet { get { return attachedNet; } }
        /// <summary>
        /// Name has no storage of its own: it reads and writes the attached subnet's name, so
        /// renaming the node renames the subnet.
        /// </summary>
        public string Name { get { return attachedNet.Name; } set { attachedNet.Name = value; } }
        #endregion
		#region Methods

		public override void Kill()
        {
            // The base removal runs first; then the subnet is taken out of its parent's Subnets
            // list so it goes away together with the node.
            base.Kill();
			attachedNet.Parent.Subnets.Remove(attachedNet);
        }
		
        public override void Draw(GraphicsAdapter g, AppMode appMode, List<TransitionNode> EnabledTransitions)
        {

            VisualPack visualization;
            // A custom visual pack, when set, takes precedence over the node's own pack for colors
            // and selection state.
            if (this.customVP != null)
            {
                visualization = this.customVP;
            }
            else
            {
                visualization = this.ownVP;
            }

            Color transitionColor;
            // Selection wins over highlight, which wins over the plain border color; a node both
            // selected and highlighted draws in SelectionColor.
            if (visualization.Selected)
            {
                transitionColor = visualization.SelectionColor;
            }
            else if (visualization.Highlighted)
            {
                transitionColor = visualization.HighlightColor;
            }
            else
            {
                transitionColor = visualization.BorderColor;
            }

            SolidBrush sBrush = new SolidBrush(transitionColor);

            Pen drawPen = new Pen(sBrush, 1.0f);
 			
			// The fill uses the node's FillColor, not the visual pack's.
			SolidBrush fillBrush = new SolidBrush(FillColor);

            // With the center at (100,100) the fill covers 90..110 on both axes; it is painted
            // before the outlines so it doesn't cover them.
            g.FillRectangle(fillBrush, Coordinate.X - halfSizeOuter, Coordinate.Y - halfSizeOuter, halfSizeOuter * 2, halfSizeOuter * 2);
			
			g.DrawRectangle(drawPen, Coordinate.X - halfSizeOuter, Coordinate.Y - halfSizeOuter, halfSizeOuter * 2f, halfSizeOuter * 2f);
            g.DrawRectangle(drawPen, Coordinate.X - halfSizeInner, Coordinate.Y - halfSizeInner, halfSizeInner * 2f, halfSizeInner * 2f);
			
            // Each Draw call creates new GDI objects, so they are disposed right after use.
            sBrush.Dispose();

            drawPen.Dispose();

            fillBrush.Dispose();

            // Names show only when both the global ShowNames setting and this node's NameVisible
            // flag are on.
            if(VisualizeSettings.ShowNames && NameVisible)
                DrawName(g);

            if (visualization.Selected && visualization.MoreVisibleSelection)
            {
                SolidBrush selectionBrush = new SolidBrush(visualization.SelectionBackgroundColor);

                // The selection background reaches 5 pixels beyond the outer square, e.g. 85..115
                // for a center at (100,100), and is painted after the transition and its name.
                g.FillRectangle(selectionBrush, Coordinate.X - (halfSizeOuter + 5), Coordinate.Y - (halfSizeOuter + 5), (halfSizeOuter + 5) * 2f, (halfSizeOuter + 5) * 2f);
                selectionBrush.Dispose();
            }
        }

        private void DrawName(GraphicsAdapter g)
        {
			
			Font labelFont = new Font("Arial", 8f);
			SolidBrush labelBrush = new SolidBrush(System.Drawing.Color.Black);
			PointF labelPosition;
			
			// Left and Right put the label 12 pixels beside the center and Top puts it 25 pixels
			// above; any other direction falls to the default, 25 pixels below.
			switch (TextAlign)
            {
                case Directions.Left:
                    labelPosition = new Point(Coordinate.X - 12, Coordinate.Y);
                    break;
                case Directions.Right:
                    labelPosition = new Point(Coordinate.X + 12, Coordinate.Y);
                    break;
                case Directions.Top:
                    labelPosition = new Point(Coordinate.X + 1, Coordinate.Y - 25);
                    break;
                default:
                    labelPosition = new Point(Coordinate.X + 1, Coordinate.Y + 25);
                    break;
            }
			
			// NameStringFormat supplies the text alignment; the format is disposed here together
			// with the font and the brush.
			StringFormat labelStringFormat=NameStringFormat();
			
			g.DrawString(Name, labelFont, labelBrush, labelPosition,labelStringFormat);

			labelStringFormat.Dispose();
			labelBrush.Dispose();
			labelFont.Dispose();
        }

        public override bool InSelectionArea(Point coord)
        {
            // The hit test is inclusive on the outer square: for a center at (100,100), (110,90)
            // is inside and (111,100) is not.
            if (coord.X >= Coordinate.X - halfSizeOuter && coord.X <= Coordinate.X + halfSizeOuter &&
                coord.Y >= Coordinate.Y - halfSizeOuter && coord.Y <= Coordinate.Y + halfSizeOuter)
                return true;
            else
                return false;
        }

        public override bool InDrawingArea(Point coord)
        {
            // The drawing area adds a 20-pixel margin to the outer square, 70..130 for a center at
            // (100,100), which holds the 5-pixel selection background.
            if (coord.X >= Coordinate.X - (halfSizeOuter+20) && coord.X <= Coordinate.X + (halfSizeOuter+20) &&
                coord.Y >= Coordinate.Y - (halfSizeOuter+20) && coord.Y <= Coordinate.Y + (halfSizeOuter+20))
                return true;
            else
                return false;
        }

        public override string GetDescription()
        {
            return "Coarse Transition ; " + Name;
        }

		#region Graph

        protected List<Point> GetRectPoints()
        {
            List<Point> points = new List<Point>();
			// Corners in the order (-h,-h), (+h,-h), (+h,+h), (-h,+h) around the center, so
			// consecutive points form the four edges.
			points.Add(new Point(Coordinate.X - halfSizeOuter,Coordinate.Y-halfSizeOuter));
			points.Add(new Point(Coordinate.X + halfSizeOuter,Coordinate.Y-halfSizeOuter));
			points.Add(new Point(Coordinate.X + halfSizeOuter,Coordinate.Y+halfSizeOuter));
			points.Add(new Point(Coordinate.X - halfSizeOuter,Coordinate.Y+halfSizeOuter));
            return points;
        }

        public override Point GetIntersection(Point coord)
        {
            // Starts at the largest coordinates so that any real intersection is nearer the center
            // and replaces it.
            Point minIntersection = new Point(Int32.MaxValue,Int32.MaxValue);

            Point currentIntersection = new Point(Int32.MaxValue,Int32.MaxValue);

            var points = GetRectPoints();

			// Repeating the first corner closes the outline, so edge i runs from points[i] to
			// points[i + 1] for i = 0..3.
			points.Add(points[0]);

            for (int i = 0; i < 4; i++)
            {
                // Each edge is intersected with the line from the given point to the center, and
                // the result nearest the center is kept.
                currentIntersection = GeometryHelper.Intersection(coord, Coordinate, points[i], points[i + 1]);

                if (GeometryHelper.Distance(currentIntersection, Coordinate) < GeometryHelper.Distance(minIntersection, Coordinate))
                    minIntersection = currentIntersection;
            }

            // If no edge gave a nearer point, the center itself is returned.
            if (minIntersection.X == Int32.MaxValue)
                return Coordinate;

            return minIntersection;
        }

        #endregion
		
		#endregion
		
		#region PNML-Serializer
		public override void WritePNML(XmlWriter writer)
        {

            // Layout: coarsetransition(id) holding name/text, then graphics with position(x, y),
            // fill(color) and line(color), then the text alignment written after graphics closes.
            writer.WriteStartElement("coarsetransition");
            writer.WriteAttributeString("id", this.Id);

            writer.WriteStartElement("name");
            writer.WriteElementString("text", Name);
            writer.WriteEndElement();

            writer.WriteStartElement("graphics");

            writer.WriteStartElement("position");
            writer.WriteAttributeString("x", Coordinate.X.ToString());
            writer.WriteAttributeString("y", Coordinate.Y.ToString());
            writer.WriteEndElement();
			
			writer.WriteStartElement("fill");
            // Colors are written as HTML color strings through ColorTranslator.
            writer.WriteAttributeString("color", System.Drawing.ColorTranslator.ToHtml(FillColor));
            writer.WriteEndElement();
			
			writer.WriteStartElement("line");
            writer.WriteAttributeString("color", System.Drawing.ColorTranslator.ToHtml(BorderColor));
            writer.WriteEndElement();

            writer.WriteEndElement();


            WritePNMLTextAlign(writer);

            // Closes the coarsetransition element opened at the top.
            writer.WriteEndElement();
        }
        #endregion
    }
}
