/*
 * Base for drawable place nodes: it reads the interface flag from PNML, draws the node's name
 * beside a 20-pixel circle in one of four positions, and answers hit tests and edge attachment
 * points for that circle. Hit testing uses the square around the circle, while edge endpoints are
 * placed on the circle itself. Drawing, PNML writing and reset are left abstract for subclasses
 * such as Place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Xml;
using System.ComponentModel;

namespace PetriNetBase
{
    [Serializable]
    public abstract class PlaceNode : Node
    {
        #region ABSTRACT MEMBERS

        public abstract override void Draw(GraphicsAdapter g, AppMode appMode, List<TransitionNode> EnabledTransitions);
        public abstract override void WritePNML(XmlWriter writer);
        public abstract override void Reset();

        #endregion

        #region CONSTRUCTORS

        public PlaceNode(PetriNet containingNet)
            : base(containingNet)
        {
        }
        protected PlaceNode(PetriNet containingNet, Place referenceParent)
            : base(containingNet, referenceParent)
        {
        }
        public PlaceNode(PetriNet containingNet, XmlNode xmlnode)
            : base(containingNet, xmlnode)
        {
            // Interface is set only when a toolspecific node with an interface child exists;
            // otherwise it keeps the default false.
            XmlNode xn = XmlHelper.GetToolspecificNode(xmlnode.ChildNodes);
            if (xn != null)
            {
                XmlElement xe = xn["interface"];
                if (xe != null)
                    Interface = xe.InnerText.Contains("rue");
            }
        }

        #endregion

        #region INTERFACE

        [Category("Operation")]
        [Description("Flag that indicates if the place represents an interface or not.")]
        [DisplayName("Interface")]
        [Browsable(true)]
        public bool Interface { get; set; }

        #endregion

        #region DRAW NAME

        /// <summary>
        /// Left and Right put the anchor 12 pixels beside the centre, while Top and Bottom put it
        /// 25 pixels above or below with a 1-pixel shift to the right. Any other direction falls
        /// back to Bottom, and how the text sits around the anchor depends on NameStringFormat.
        /// </summary>
        protected void DrawName(GraphicsAdapter g)
        {
            using (Font font = new Font("Arial", 8))
            using (SolidBrush brush = new SolidBrush(System.Drawing.Color.Black))
            {
                PointF location;
                switch (TextAlign)
                {
                    case Directions.Left:
                        location = new Point(Coordinate.X - 12, Coordinate.Y);
                        break;
                    case Directions.Right:
                        location = new Point(Coordinate.X + 12, Coordinate.Y);
                        break;
                    case Directions.Top:
                        location = new Point(Coordinate.X + 1, Coordinate.Y - 25);
                        break;
                    case Directions.Bottom:
                    default:
                        location = new Point(Coordinate.X + 1, Coordinate.Y + 25);
                        break;
                }
                using (StringFormat stringFormat = NameStringFormat())
                {
                    g.DrawString(Name, font, brush, location, stringFormat);
                }
            }
        }

        #endregion

        #region INSELECTION / INDRAWING / INTERSECTION

        /// <summary>
        /// Tests the 20 by 20 square around the centre with its bounds included, so the corners
        /// outside the drawn circle also count; for example (X+10, Y+10) is a hit.
        /// </summary>
        public override bool InSelectionArea(Point coord)
        {
            bool Xarea = (coord.X >= this.Coordinate.X - 10 && coord.X <= this.Coordinate.X + 10);
            bool Yarea = (coord.Y >= this.Coordinate.Y - 10 && coord.Y <= this.Coordinate.Y + 10);

            if ( Xarea && Yarea)
                return true;
            return false;
        }
        public override bool InDrawingArea(Point coord)
        {
            return InDrawingArea(coord, 30);
        }
        /// <summary>
        /// Returns where the line from the centre toward coord meets the circle of radius 10,
        /// rounded to whole pixels. Example: centre (100, 100) and coord (100, 150) give an angle
        /// of pi/2 and the point (100, 110). A coord equal to the centre gives Atan2(0, 0) = 0 and
        /// the point (110, 100).
        /// </summary>
        public override Point GetIntersection(Point coord)
        {
            double angle = Math.Atan2(coord.Y - this.Coordinate.Y, coord.X - this.Coordinate.X);
            double x = 10 * Math.Cos(angle);
            double y = 10 * Math.Sin(angle);
            return new Point(((int)Math.Round(x) + this.Coordinate.X), ((int)Math.Round(y) + this.Coordinate.Y));
        }

        #endregion
    }
}
