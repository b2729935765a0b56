/*
 * Implements the graphics adapter by forwarding every drawing call unchanged to a System.Drawing
 * Graphics object supplied at construction. Element drawing code can therefore paint onto a
 * Graphics surface through the same calls that the SVG adapter turns into markup.
 */
using System;
using System.Drawing;

namespace PetriNetBase
{
    public class ScreenGraphicsAdapter : GraphicsAdapter
    {
        /// <summary>
        /// Never created or disposed here; the caller owns this Graphics and must keep it valid for
        /// as long as drawing methods are called.
        /// </summary>
        private Graphics g;

        public ScreenGraphicsAdapter(Graphics g)
        {
            this.g = g;
        }

        public void DrawLine(Pen pen, Point p1, Point p2)
        {
            g.DrawLine(pen, p1, p2);
        }
        public void DrawLines(Pen pen, PointF[] points)
        {
            g.DrawLines(pen, points);
        }
        public void DrawLines(Pen pen, Point[] points)
        {
            g.DrawLines(pen, points);
        }        
        public void DrawRectangle(Pen pen, float x, float y, float width, float height)
        {
            g.DrawRectangle(pen, x, y, width, height);
        }
        /// <summary>
        /// The int-position overload ends in the same Graphics.DrawRectangle call as the float one.
        /// </summary>
        public void DrawRectangle(Pen pen, int x, int y, float width, float height)
        {
            g.DrawRectangle(pen, x, y, width, height);
        }
        public void FillRectangle(Brush brush, float x, float y, float width, float height)
        {
            g.FillRectangle(brush, x, y, width, height);
        }
        public void DrawString(String str, Font font, Brush brush, PointF centerPoint, StringFormat stringFormat)
        {
            g.DrawString(str, font, brush, centerPoint, stringFormat);
        }
        public void DrawString(String str, Font font, Brush brush, RectangleF rect, StringFormat stringFormat)
        {
            g.DrawString(str, font, brush, rect, stringFormat);
        }             
        public void FillEllipse(Brush brush, float x, float y, float width, float height)
        {
            g.FillEllipse(brush,x,y,width,height);
        }
        public void DrawEllipse(Pen pen, float x, float y, float width, float height)
        {
            g.DrawEllipse(pen,x,y,width,height);
        }

    }
}
