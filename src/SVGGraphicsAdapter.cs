/*
 * Writes drawing calls as SVG markup to a file instead of rendering them, offering the same
 * drawing calls as the screen adapter so element drawing code can export unchanged. The
 * constructor creates the file and opens the root svg element; each draw method appends one or
 * more child elements; Dispose closes the root and the file, so it must run once, after all
 * drawing. Colors are written as HTML color strings and every number is formatted with the en-US
 * culture. Filled shapes get stroke:none and outlined shapes get fill:none, so a shape that is
 * both filled and outlined ends up as two SVG elements.
 */
using System;
using System.Drawing;
using System.Text;
using System.Xml;
using System.Windows.Forms;

namespace PetriNetBase
{
    public class SVGGraphicsAdapter : GraphicsAdapter, IDisposable
    {
        private XmlTextWriter writer;
        /// <summary>
        /// A fixed culture makes a float such as 2.5 come out as "2.5" rather than "2,5" on systems
        /// with a comma decimal separator, which SVG would not read as a number.
        /// </summary>
        private System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");

        public SVGGraphicsAdapter(string filename)
        {
            // The root svg element opened below stays open until Dispose, and every draw call
            // writes inside it.
            writer = new XmlTextWriter(filename, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 5;
            writer.WriteStartElement("svg");
            writer.WriteAttributeString("version", "1.1");
            // The xlink prefix declared here is needed by the xlink:href attribute written in the
            // rectangle DrawString overload.
            writer.WriteAttributeString("xmlns", "http://www.w3.org/2000/svg");
            writer.WriteAttributeString("xmlns:svg", "http://www.w3.org/2000/svg");
            writer.WriteAttributeString("xmlns:xlink", "http://www.w3.org/1999/xlink");
        }

        public void Dispose()
        {
            // Closes the svg root from the constructor and then the file; no draw call may come
            // after this.
            writer.WriteEndElement();
            writer.Close();
        }

        private string DetermineBrushColor(Brush brush)
        {
            // Only a solid brush has a single color that can be exported; any other brush type
            // falls back to one fixed color string.
            SolidBrush s = brush as SolidBrush;

            if (s == null)
            {
                return "#6495ED";
            }

            return ColorTranslator.ToHtml(s.Color);
        }

        public void DrawLine(Pen pen, Point p1, Point p2)
        {
            // Integer coordinates convert implicitly to the float overload below.
            DrawLine(pen, p1.X, p1.Y, p2.X, p2.Y);
        }

        private void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
        {
            writer.WriteStartElement("path");
            // Stroke width is the pen width in px, so a 1.5 pen gives stroke-width:1.5px; the path
            // moves to the first point and draws one straight segment to the second.
            writer.WriteAttributeString("style", String.Format("fill:none;stroke:{0};stroke-width:{1}px", ColorTranslator.ToHtml(pen.Color), pen.Width.ToString(culture)));
            writer.WriteAttributeString("d", String.Format("M {0},{1} L {2},{3}", x1.ToString(culture), y1.ToString(culture), x2.ToString(culture), y2.ToString(culture)));
            writer.WriteEndElement();
        }

        public void DrawLines(Pen pen, PointF[] points)
        {
            // Builds one polyline path: for points (0,0) and (10,5) the path is "M 0,0 10,5 ",
            // which SVG reads as a move followed by implicit line-to commands; an empty array
            // leaves just "M ".
            String path = "M ";
            for (int i = 0; i <= points.Length - 1; i++)
            {
                path += String.Format("{0},{1} ", points[i].X.ToString(culture), points[i].Y.ToString(culture));
            }
            writer.WriteStartElement("path");
            writer.WriteAttributeString("style", String.Format("fill:none;stroke:{0};stroke-width:{1}px", ColorTranslator.ToHtml(pen.Color), pen.Width.ToString(culture)));
            writer.WriteAttributeString("d", path);
            writer.WriteEndElement();
        }

        public void DrawLines(Pen pen, Point[] points)
        {
            // Same path building as the PointF overload, for integer points.
            String path = "M ";
            for (int i = 0; i <= points.Length - 1; i++)
            {
                path += String.Format("{0},{1} ", points[i].X.ToString(culture), points[i].Y.ToString(culture));
            }
            writer.WriteStartElement("path");
            writer.WriteAttributeString("style", String.Format("fill:none;stroke:{0};stroke-width:{1}px", ColorTranslator.ToHtml(pen.Color), pen.Width.ToString(culture)));
            writer.WriteAttributeString("d", path);
            writer.WriteEndElement();
        }


        public void DrawRectangle(Pen pen, float x, float y, float width, float height)
        {
            writer.WriteStartElement("rect");
            // x and y give the top-left corner, just as in the GDI+ call this mirrors; the
            // int-position overload below writes identical markup.
            writer.WriteAttributeString("style", String.Format("fill:none;stroke:{0};stroke-width:{1}px", ColorTranslator.ToHtml(pen.Color), pen.Width.ToString(culture)));
            writer.WriteAttributeString("width", width.ToString(culture));
            writer.WriteAttributeString("height", height.ToString(culture));
            writer.WriteAttributeString("x", x.ToString(culture));
            writer.WriteAttributeString("y", y.ToString(culture));
            writer.WriteEndElement();
        }

        public void DrawRectangle(Pen pen, int x, int y, float width, float height)
        {
            writer.WriteStartElement("rect");
            writer.WriteAttributeString("style", String.Format("fill:none;stroke:{0};stroke-width:{1}px", ColorTranslator.ToHtml(pen.Color), pen.Width.ToString(culture)));
            writer.WriteAttributeString("width", width.ToString(culture));
            writer.WriteAttributeString("height", height.ToString(culture));
            writer.WriteAttributeString("x", x.ToString(culture));
            writer.WriteAttributeString("y", y.ToString(culture));
            writer.WriteEndElement();
        }

        public void FillRectangle(Brush brush, float x, float y, float width, float height)
        {
            writer.WriteStartElement("rect");
            // Fill only, with the color taken from DetermineBrushColor.
            writer.WriteAttributeString("style", String.Format("fill:{0};stroke:none", DetermineBrushColor(brush)));
            writer.WriteAttributeString("width", width.ToString(culture));
            writer.WriteAttributeString("height", height.ToString(culture));
            writer.WriteAttributeString("x", x.ToString(culture));
            writer.WriteAttributeString("y", y.ToString(culture));
            writer.WriteEndElement();
        }

        public void DrawString(String str, Font font, Brush brush, PointF point, StringFormat stringFormat)
        {
            // Center anchors the middle of the text at x and Far anchors its end; Near, the
            // default, keeps the start of the text at x.
            String align = "text-align:left";
            switch(stringFormat.Alignment){
                case StringAlignment.Center:
                    align = "text-align:center;text-anchor:middle";
                    break;
                case StringAlignment.Far:
                    align = "text-align:right;text-anchor:end";
                    break;
            }
            String alignLine = "alignment-baseline:top";
            // SVG places y on the text baseline, so dy shifts the text to approximate GDI+
            // LineAlignment: Near moves down a full font size, Center a quarter, Far up by half.
            // For a 12 pt font that gives 12pt, 3pt and -6pt.
            String dy = "0";
            if (stringFormat.LineAlignment == StringAlignment.Far)
            {
                dy = String.Format("-{0}pt", (font.SizeInPoints/2).ToString(culture));
            }
            else if (stringFormat.LineAlignment == StringAlignment.Near)
            {
                dy = String.Format("{0}pt", font.SizeInPoints.ToString(culture));
            }
            else
            {
                dy = String.Format("{0}pt", (font.SizeInPoints/4).ToString(culture));
            }
            writer.WriteStartElement("text");
            // No fill color is written, so the text color comes from SVG defaults and not from the
            // brush.
            writer.WriteAttributeString("style", String.Format("font-family:{0};font-size:{1}pt;{2};{3};line-height:100%", font.FontFamily.Name, font.SizeInPoints.ToString(culture), align, alignLine));
            writer.WriteAttributeString("x", point.X.ToString(culture));
            writer.WriteAttributeString("y", point.Y.ToString(culture));
            writer.WriteAttributeString("dy", dy);
            writer.WriteString(str);
            writer.WriteEndElement();
        }

        public void DrawString(String str, Font font, Brush brush, RectangleF rect, StringFormat stringFormat)
        {
            String align = "text-align:left";
            switch (stringFormat.Alignment)
            {
                case StringAlignment.Center:
                    align = "text-align:center;text-anchor:middle";
                    break;
                case StringAlignment.Far:
                    align = "text-align:right;text-anchor:end";
                    break;
            }
            // A fresh GUID without dashes gives each text box its own id, so its flowRegion refers
            // only to the hidden rectangle written just before it.
            String id = Guid.NewGuid().ToString().Replace("-", "");
            writer.WriteStartElement("rect");
            // rectangle is bigger because classview requires more space
            writer.WriteAttributeString("width", (rect.Width + 20).ToString(culture));
            writer.WriteAttributeString("height", (rect.Height + 20).ToString(culture));
            // For a rect at (100,50) of size 80x20 this writes a 100x40 box at (89,41).
            writer.WriteAttributeString("x", (rect.X - 10 - 1).ToString(culture));
            writer.WriteAttributeString("y", (rect.Y - 10 + 1).ToString(culture));
            // The box only defines the flow area and is not drawn.
            writer.WriteAttributeString("style", "fill:none;stroke:none;");
            writer.WriteAttributeString("id", id);
            writer.WriteEndElement();
            // flowRoot holds a flowRegion that reuses the hidden rectangle through use and
            // xlink:href, followed by one flowPara carrying the text, so the text wraps inside
            // that box.
            writer.WriteStartElement("flowRoot");
            // Keeps spaces and line breaks in the text as written.
            writer.WriteAttributeString("xml:space", "preserve");
            writer.WriteAttributeString("style", String.Format("font-family:{0};font-size:{1}pt;{2}", font.FontFamily.Name, font.SizeInPoints.ToString(culture), align));
            writer.WriteStartElement("flowRegion");
            writer.WriteStartElement("use");
            writer.WriteAttributeString("x", "0");
            writer.WriteAttributeString("y", "0");
            writer.WriteAttributeString("xlink:href", "#"+id);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("flowPara");
            // WriteValue escapes characters such as < and & in the text.
            writer.WriteValue(str);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        public void FillEllipse(Brush brush, float x, float y, float width, float height)
        {
            writer.WriteStartElement("ellipse");
            writer.WriteAttributeString("style", String.Format("fill:{0};stroke:none", DetermineBrushColor(brush)));
            // GDI+ gives an ellipse by its bounding box, while SVG uses centre and radii: a box at
            // (10,20) of size 30x40 becomes cx 25, cy 40, rx 15, ry 20.
            writer.WriteAttributeString("cx", (x + width / 2).ToString(culture));
            writer.WriteAttributeString("cy", (y + height / 2).ToString(culture));
            writer.WriteAttributeString("rx", (width / 2).ToString(culture));
            writer.WriteAttributeString("ry", (height / 2).ToString(culture));
            writer.WriteEndElement();
        }

        public void DrawEllipse(Pen pen,float x, float y, float width, float height)
        {
            writer.WriteStartElement("ellipse");
            // Outline only, with the same centre and radius conversion as FillEllipse.
            writer.WriteAttributeString("style", String.Format("fill:none;stroke:{0};stroke-width:{1}px", ColorTranslator.ToHtml(pen.Color),pen.Width.ToString(culture)));
            writer.WriteAttributeString("cx", (x + width/2).ToString(culture));
            writer.WriteAttributeString("cy", (y + height/2).ToString(culture));
            writer.WriteAttributeString("rx",(width/2).ToString(culture));
            writer.WriteAttributeString("ry",(height/2).ToString(culture));
            writer.WriteEndElement();
        }
    }
}
