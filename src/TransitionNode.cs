/*
 * Abstract base for transition nodes, holding what every kind of transition shares: orientation, a
 * positive priority, an optional command, two flags and the firing events. Subclasses decide
 * enabling through ConnectedEdgesEnabled. Fire raises TransitionFiring, moves tokens along
 * non-inhibitor edges, then raises TransitionFired. Geometry rests on one rectangle with half
 * extents of 5 by 10, or 10 by 5 when horizontal, used for hit testing and edge end points.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;

using System.Drawing.Design;
using System.Xml;

namespace PetriNetBase
{
	/// <summary>
	/// Petri net transition node.
	/// </summary>
	[Serializable]
	public abstract class TransitionNode : Node
	{
        /// <summary>
        /// Default for immediate transitions; the Transition subclass stores -1 in priority to mark
        /// a timed one.
        /// </summary>
        protected const int DEFAULT_PRIORITY = 100;
        protected TransitionOrientation orientation = TransitionOrientation.Vertical;
        protected int priority = DEFAULT_PRIORITY;

        #region Events

        /// <summary>
        /// Represents the method that will handle transiton firing events.
        /// </summary>
        public delegate void TransitionFiringHandler(TransitionNode transitionNode);

        /// <summary>
        /// Occurs when transition is fired.
        /// </summary>
        [field: NonSerialized]
        public event TransitionFiringHandler TransitionFired;

        /// <summary>
        /// Occurs when transition is firing.
        /// </summary>
        [field: NonSerialized]
        public event TransitionFiringHandler TransitionFiring;

        #endregion

        /// <summary>
        /// Abstract constructor for every type of transition node.
        /// </summary>
        /// <param name="containingNet">Containing net.</param>
        protected TransitionNode(PetriNet containingNet)
            : base(containingNet)
        {
            // A new transition is vertical, matching the field initializer.
            orientation = TransitionOrientation.Vertical;
        }

        protected TransitionNode(PetriNet containingNet, XmlNode xmlnode)
            : base(containingNet, xmlnode)
        {
            // Elements missing from the toolspecific block leave the defaults in place, except
            // orientation, which falls back to vertical explicitly.
            XmlNode toolnode = XmlHelper.GetToolspecificNode(xmlnode.ChildNodes);
            if (toolnode != null)
            {
                if (toolnode["orientation"] != null)
                {
                    // Only the exact text Horizontal gives a horizontal transition; any other
                    // value, including a different letter case, gives vertical.
                    this.Orientation = toolnode["orientation"].InnerText == "Horizontal" ?
                        TransitionOrientation.Horizontal : TransitionOrientation.Vertical;
                } else 
                {
                    this.Orientation = TransitionOrientation.Vertical;
                }

                if (toolnode["command"] != null)
                {
                    this.Command = toolnode["command"].InnerText;
                }
                if (toolnode["important"] != null)
                {
                    // Matching the substring rue accepts both True, which bool.ToString writes,
                    // and true; any text without it reads as false.
                    this.Important = toolnode["important"].InnerText.Contains("rue");
                }
                if (toolnode["abnormal"] != null)
                {
                    this.Abnormal = toolnode["abnormal"].InnerText.Contains("rue");
                }
            }
        }


        /// <summary>
        /// Fires TransitionFiring Event.
        /// </summary>
        protected void FireTransitionFiring()
        {
            // The null check skips raising the event when nobody has subscribed.
            if (this.TransitionFiring != null)
            {
                this.TransitionFiring.Invoke(this);
            }
        }

        /// <summary>
        /// Fires TransitionFired Event.
        /// </summary>
        protected void FireTransitionFired()
        {
            if (this.TransitionFired != null)
            {
                this.TransitionFired.Invoke(this);
            }
        }

        #region ImlpementationOfNode

        /// <summary>
        /// Returns true if all tokens are moved from preceding places.
        /// </summary>
        [Browsable(false)]
        public abstract bool ConnectedEdgesEnabled
        {
            get;
        }

        /// <summary>
        /// Fires transition.
        /// </summary>
        public virtual void Fire()
        {
            // Fire does not test ConnectedEdgesEnabled itself and changes the marking as given.
            // TransitionFiring subscribers see the marking before the move, and TransitionFired
            // subscribers see it after.
            FireTransitionFiring();

            foreach (Edge e in this.InputEdges)
            {
                // Inhibitor edges only test the marking and never move tokens. Weights are taken
                // per edge, so two parallel edges of weight 1 take 2 tokens from the same place.
                if (e.Inhibitor == false)
                {
                    Place p = e.Source as Place;
                    p.TokenCount -= e.Weight;
                }
            }

            foreach (Edge e in this.OutputEdges)
            {
                if (e.Inhibitor == false)
                {
                    Place p = e.Target as Place;
                    p.TokenCount += e.Weight;
                }
            }

            FireTransitionFired();
        }

        #region Visualization

        /// <summary>
        /// Gets or sets Orientation.
        /// </summary>
        [Category("Design")]
        [Description("Orientation of transition.")]
        public TransitionOrientation Orientation
        {
            get
            {
                return orientation;
            }
            set
            {
                orientation = value;
            }
        }

        #endregion
        /// <summary> 
        /// Gets or sets Priority.
        /// </summary>
        [Category("Operation")]
        [Description("Priority of transition.")]
        [ReadOnly(false)]
        public virtual int Priority
        {
            get
            {
                return priority;
            }
            set
            {
                // Non-positive values are ignored, so a value set through this property is always
                // positive.
                if (value > 0)
                {
                    priority = value;
                }
            }
        }

        private string command = "";
        /// <summary>
        /// Gets or sets Command.
        /// </summary>
        [Category("Operation")]
        [Description("Command assigned to the transition.")]
        [Browsable(false)]
        public string Command
        {
            get
            {
                // Empty text is reported as null, so callers need only a null check.
                if (command == null || command == "")
                {
                    return null;
                }
                return command;
            }
            set
            {
                command = value;
            }
        }

        /// <summary>
        /// Read from and written to PNML as the important element; it is shown under the display
        /// name Test input transition.
        /// </summary>
        [Category("Operation")]
        [Description("Flag that indicates if the transition is important or not.")]
        [DisplayName("Test input transition")]
        [Browsable(true)]
        public bool Important
        {
            get;
            set;
        }

        [Category("Operation")]
        [Description("Flag that indicates if the transition is abnormal or not.")]
        [DisplayName("Abnormal transition")]
        [Browsable(true)]
        public bool Abnormal
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Draws name of transition.
        /// </summary>
        /// <param name="g">Graphics.</param>
        protected void DrawName(GraphicsAdapter g)
        {
            using (Font font = new Font("Arial", 8.0f))
            {
                using (SolidBrush brush = new SolidBrush(Color.Black))
                {
                    PointF coord;
                    // The name is offset from the centre by TextAlign: 12 pixels to the side for
                    // Left and Right, 25 above for Top, and 25 below for any other value.
                    switch (this.TextAlign)
                    {
                        case Directions.Left:
                            coord = new Point(Coordinate.X - 12, Coordinate.Y);
                            break;
                        case Directions.Right:
                            coord = new Point(Coordinate.X + 12, Coordinate.Y);
                            break;
                        case Directions.Top:
                            coord = new Point(Coordinate.X + 1, Coordinate.Y - 25);
                            break;
                        default:
                            coord = new Point(Coordinate.X + 1, Coordinate.Y + 25);
                            break;
                    }

                    using (StringFormat sf = NameStringFormat())
                    {
                        g.DrawString(Name, font, brush, coord, sf);
                    }
                }
            }
        }

        protected void DrawCommand(GraphicsAdapter g)
        {
            if ((Command == null) || (Command.Length == 0))
            {
                return;
            }

            using (Font font = new Font("Courier", 7.0f))
            {
                using (SolidBrush brush = new SolidBrush(Color.DarkBlue))
                {
                    // The command sits 25 pixels below the centre when names are shown, clearing
                    // the name, and 10 below otherwise; Transition.DrawCondition stacks beneath
                    // it.
                    PointF coord = new Point(Coordinate.X + 1, Coordinate.Y + 
                        (VisualizeSettings.ShowNames ? 25 : 10));
                    RectangleF rect = new RectangleF(
                        new PointF(coord.X - 40.0f, coord.Y), new SizeF(80.0f, 20.0f));
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Near;
                        g.DrawString(Command, font, brush, rect, sf);
                    }
                }
            }
        }
        /// <summary>
        /// Returns true, when coord is in transition selection area.
        /// </summary>
        /// <param name="coord">Coordinates.</param>
        /// <returns>True, when coord is in transition selection area.</returns>
        public override bool InSelectionArea(Point coord)
        {
            // The bounds are inclusive, so a point exactly on the border counts as inside.
            int xdist = (orientation == TransitionOrientation.Vertical) ? 5 : 10;
            int ydist = (orientation == TransitionOrientation.Vertical) ? 10 : 5;

            if ((coord.X < (Coordinate.X - xdist)) || (coord.X > (Coordinate.X + xdist)) ||
                (coord.Y < (Coordinate.Y - ydist)) || (coord.Y > (Coordinate.Y + ydist)))
            {
                return false;
            }

            return true;
        }

        protected List<Point> GetRectPoints()
        {
            List<Point> result = new List<Point>();

            int xdist = Orientation == TransitionOrientation.Vertical ? 5 : 10;
            int ydist = Orientation == TransitionOrientation.Vertical ? 10 : 5;

            // Corners run top-left, top-right, bottom-right, bottom-left in screen coordinates, so
            // each consecutive pair forms one side.
            result.Add(new Point(Coordinate.X - xdist, Coordinate.Y - ydist));
            result.Add(new Point(Coordinate.X + xdist, Coordinate.Y - ydist));
            result.Add(new Point(Coordinate.X + xdist, Coordinate.Y + ydist));
            result.Add(new Point(Coordinate.X - xdist, Coordinate.Y + ydist));

            return result;
        }

        /// <summary>
        /// Vraci bod prusecnky vektoru (self.Cordinate, point), a obdelniku TransitionNode.
        /// </summary>
        /// <param name="coord">Koncovy bod usecky (pocatecni je Coordinate).</param>
        /// <returns>Bod prusecnky.</returns>
        public override Point GetIntersection(Point coord)
        {
            // Both points start at int.MaxValue so that any real intersection lies nearer the
            // centre than the starting value.
            Point intersect = new Point(int.MaxValue, int.MaxValue);

            Point tmpIntersect = new Point(int.MaxValue, int.MaxValue);

            List<Point> points = GetRectPoints();
            // Appending the first corner closes the loop, so pairing point i with point i+1 covers
            // all four sides.
            points.Add(points[0]);

            for (int i = 0; i < 4; i++)
            {
                // Each side is intersected with the line from coord to the centre, and the hit
                // nearest the centre is kept.
                tmpIntersect = GeometryHelper.Intersection(coord, Coordinate, points[i], points[i + 1]);

                if (GeometryHelper.Distance(tmpIntersect, Coordinate) < GeometryHelper.Distance(intersect, Coordinate))
                {
                    intersect = tmpIntersect;
                }
            }

            // If no side gave a nearer point, the centre itself is returned as the edge end.
            if (intersect.X == int.MaxValue)
            {
                return Coordinate;
            }

            return intersect;
        }

        #region Aux methods and properties

        public void ChangeOrientation()
        {
            // Toggles between the two orientations, which swaps the rectangle's width and height.
            orientation = (orientation == TransitionOrientation.Vertical) ?
                TransitionOrientation.Horizontal : TransitionOrientation.Vertical;
        }

        public override bool InDrawingArea(Point coord)
        {
            // Delegates to the two-argument overload with a value of 30.
            return InDrawingArea(coord, 30);
        }

        #endregion
	}
}
