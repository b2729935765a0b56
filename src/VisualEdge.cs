using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace PetriNetBase
{
    /// <summary>
    /// A graphical directed edge without attributes, buildinf points for SPN
    /// </summary>
    [Serializable]
    public class VisualEdge : Edge
    {
        #region members
        /// <summary>
        /// Starts as dirUnknown from the constructor and stays so until SetDirection or the
        /// Direction setter changes it; while unknown, Draw draws no arrows.
        /// </summary>
        VisualEdgeDirection direction;
        /// <summary>
        /// Place killed together with this edge in Kill; it must be non-null by then, because Kill
        /// dereferences it without a check.
        /// </summary>
        Place referencePlace;
        #endregion

        #region interface
        /// <summary>
        /// direction of visual edge by defined input and output arcs
        /// </summary>
        [Browsable(false)]
        public VisualEdgeDirection Direction 
        {
            get { return direction; } 
            set { this.direction = value; } 
        }

        /// <summary>
        /// Set direction of this visual egde 
        /// </summary>
        /// <param name="hasInput">this edge has input arc to TransitionNode</param>
        /// <param name="hasOutput">this edge has output arc to TransitionNode</param>
        /// <returns>final direction of this visual egde</returns>
        public VisualEdgeDirection SetDirection(bool hasInput, bool hasOutput)
        {
            // Every pair of flags maps to exactly one value: neither gives unknown, output only
            // gives forward, input only gives reverse, both give bidirectional.
            if (!hasInput && !hasOutput)
                this.direction = VisualEdgeDirection.dirUnknown;
            else if (!hasInput & hasOutput)
                this.direction = VisualEdgeDirection.dirForward;
            else if (hasInput && !hasOutput)
                this.direction = VisualEdgeDirection.dirReverse;
            else if (hasInput & hasOutput)
                this.direction = VisualEdgeDirection.dirBiDirectional;

            // Also stored, so the value returned and Direction always agree after the call.
            return this.direction; 
        }

        /// <summary>
        ///  Stores place with partial SPN structure to effectively kill it
        /// </summary>
        [Browsable(false)]
        public Place ReferencePlace
        {
            get { return this.referencePlace; }
            set { this.referencePlace = value; }
        }

        /// <summary>
        /// place source of edge
        /// </summary>
        [Browsable(false)]
        public Place PlaceEnd
        {
            // Reads the base Source cast to Place, so it yields null when the source is some other
            // node type.
            get { return this.Source as Place; }
            set { base.Source = value; }
        }

        /// <summary>
        /// place target of edge
        /// </summary>
        [Browsable(false)]
        public CoarseTransition CoarseTransitionEnd
        {
            // Yields null when the target is not a CoarseTransition.
            get { return this.Target as CoarseTransition; }
            set { base.Target = value; }
        }
        

        /// <summary>
        /// source of edge
        /// </summary>
        public new Node Source
        {
            // Hides the base Source with a getter only; setting the ends through this type goes
            // through PlaceEnd and CoarseTransitionEnd.
            get { return base.Source; }
        }

        /// <summary>
        /// target of edge
        /// </summary>
        public new Node Target
        {
            get {return base.Target; }
        }

        /// <summary>
        /// VisualEdge is not an input arc - this attribute is ignored, conform to base class
        /// </summary>
        [Browsable(false)]
        public override bool Inhibitor { get {return false;} }


        #region constructors
        public VisualEdge(PetriNet containingNet, Place referencePlace) : base(containingNet)
        {
            this.ContainingNet = containingNet;
            // Weight 0 is written to the base; the Weight property below also always reads 0,
            // whatever the base holds.
            base.Weight = 0;
            this.direction = VisualEdgeDirection.dirUnknown;
            this.referencePlace = referencePlace;           
        }
        #endregion

        /// <summary>
        /// Draws the edge with dashed lines using points stored in the edge
        /// </summary>
        /// <param name="g">The opportunity to draw into</param>
        public override void Draw(GraphicsAdapter g, AppMode appMode, List<TransitionNode> EnabledTransitions)
        {           
            Color lineColor;
            if (this.Selected)
                lineColor = Color.SeaGreen;
            else if (this.Highlighted)
                lineColor = Color.Blue;
            else
                lineColor = Color.Black;
                        
            SolidBrush lineBrush = new SolidBrush(lineColor);
            Pen pen = new Pen(lineBrush, 1);
            pen.DashPattern = new float[] { 4, 3 };

            // With fewer than two points the loop draws nothing, and no handles are drawn either.
            List<Point> drawPoints = GetPointsForDrawing();
            for (int i = 0; i < drawPoints.Count - 1; i++)
            {
                g.DrawLine(pen,drawPoints[i],drawPoints[i + 1]);

                //Draws direction of visual edge                
                if (direction != VisualEdgeDirection.dirUnknown)
                {
                    // Forward and bidirectional put a head at the far end of each segment; unless
                    // every segment is capped, only the last segment gets one (i == Count - 2).
                    if (direction != VisualEdgeDirection.dirReverse)
                    {
                        if (VisualizeSettings.DrawEdgeSectionsArrowCap || i == drawPoints.Count - 2)
                            DrawEndArrow(g, pen, drawPoints[i], drawPoints[i + 1]);
                    }
                    // Reverse and bidirectional put a head at the near end, drawn from point i+1
                    // towards i; without section caps only the first segment gets one.
                    if (direction != VisualEdgeDirection.dirForward)
                    {
                        if (VisualizeSettings.DrawEdgeSectionsArrowCap || i == 0)
                            DrawEndArrow(g, pen, drawPoints[i + 1], drawPoints[i]);
                    }
                }
            }  

            if (Selected)
            {
                SolidBrush pointFillBrush = new SolidBrush(Color.White);
                SolidBrush pointSelectionBrush = new SolidBrush(lineColor);
                Pen pointSelectionPen = new Pen(pointSelectionBrush);
                // Handles are drawn only on the inner bend points, not on the two end points; each
                // is an 8x8 square centred on the point, e.g. a point at (100,50) gives a square
                // from (96,46).
                for (int i = 1; i < drawPoints.Count - 1; i++)
                {
                    Point p = new Point(drawPoints[i].X, drawPoints[i].Y);
                    g.FillRectangle(pointFillBrush, p.X - 4, p.Y - 4, 8, 8);
                    g.DrawRectangle(pointSelectionPen, p.X - 4, p.Y - 4, 8, 8);
                }

                pointSelectionPen.Dispose();
                pointSelectionBrush.Dispose();
                pointFillBrush.Dispose();
            }
           
            // Clearing is harmless as long as GetPointsForDrawing hands out a fresh list each
            // time, since the list is discarded right after.
            drawPoints.Clear();

            pen.Dispose();
            lineBrush.Dispose();
        }

        public override void Kill()
        {
            // The reference place is killed only when this edge was actually in the net, so a
            // second Kill does not kill the place again.
            if (this.ContainingNet.Elements.Remove(this))
                this.referencePlace.Kill();
        }

        [Browsable(false)]
        public new int Weight
        {
            // Always 0, matching the weight set in the constructor.
            get {return 0; }

        }
        #endregion
        public override void WritePNML(XmlWriter writer)
        {
            //visual edges are killed before writing; left for inheritance from edge
        }
        
        public override void Reset()
        {
            base.Reset();
        }

        /// <summary>
        /// Direction of a visual edge
        /// </summary>
        public enum VisualEdgeDirection
        {
            dirForward = 0,
            dirReverse = 1,
            dirBiDirectional = 2,
            dirUnknown = 3
        }
    }
}
