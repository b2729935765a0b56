/*
 * Declares, as an interface, the drawing calls for lines, rectangles, ellipses and text, taking
 * System.Drawing pens, brushes, fonts and string formats, so drawing code can target any
 * implementation instead of a Graphics object.
 */
using System.Drawing;

namespace PetriNetBase {
    /// <summary>
    /// Encapsulates System.Drawing.Graphics
    /// </summary>
    public interface GraphicsAdapter {
        void DrawLine(Pen pen, Point p1, Point p2);
        void DrawLines(Pen pen, PointF[] points);
        void DrawLines(Pen pen, Point[] points);
        void DrawRectangle(Pen pen, float x, float y, float width, float height);
        void DrawRectangle(Pen pen, int x, int y, float width, float height);
        void FillRectangle(Brush brush, float x, float y, float width, float height);
        void DrawString(string str, Font font, Brush brush, PointF centerPoint, StringFormat stringFormat);
        /// <summary>
        /// Lays text out within a rectangle, unlike the overload above, which places it at a single
        /// point.
        /// </summary>
        void DrawString(string str, Font font, Brush brush, RectangleF rect, StringFormat stringFormat);
        void FillEllipse(Brush brush, float x, float y, float width, float height);
        void DrawEllipse(Pen pen, float x, float y, float width, float height);
    }
}
