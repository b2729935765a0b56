/*
 * Renders a small net whose one transition is enabled, then checks what the drawing shows. One
 * test draws into a bitmap and counts the pixels of a colour; the other writes an SVG file and
 * checks its texts. EnabledNet builds the net that both tests draw. CountPixels paints it through
 * ScreenGraphicsAdapter onto a white 220 by 100 bitmap and counts the pixels that exactly match
 * one colour. DrawSvgTexts writes the net to a temporary SVG file and collects its text elements.
 * VisualizeSettings.ShowNames is static, so the SVG test sets it and restores it in a finally
 * block.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace PetriNetBase.Tests
{
    public class DrawingTests
    {
        /// <summary>
        /// The arc weight and the initial count are both 2, so the transition is enabled. ResetNet
        /// puts the initial count into the current marking before drawing.
        /// </summary>
        private static PetriNet EnabledNet()
        {
            PetriNet net = new PetriNet("n0", "Net");
            Place place = net.AddPlace(new Point(40, 50));
            Transition transition = net.AddTransition(new Point(120, 50), TransitionOrientation.Vertical);
            net.AddEdge(place, transition, null).Weight = 2;
            place.InitialTokenCount = 2;
            net.ResetNet();
            return net;
        }

        /// <summary>
        /// Covers the whole 220 by 100 bitmap that CountPixels draws into. The place at x 40 and
        /// the transition at x 120 both lie inside it.
        /// </summary>
        private static readonly Rectangle Everywhere = new Rectangle(0, 0, 220, 100);

        internal static int CountPixels(PetriNet net, AppMode mode, Rectangle area, Color color)
        {
            using (Bitmap bitmap = new Bitmap(220, 100))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    net.Draw(new ScreenGraphicsAdapter(graphics), mode);
                }
                // Visits every x in the area and, for each x, every y. Colours are compared
                // through ToArgb because Color equality also compares the name, so Color.Black
                // would not equal a pixel read back from the bitmap.
                return Enumerable.Range(area.Left, area.Width)
                    .SelectMany(x => Enumerable.Range(area.Top, area.Height).Select(y => bitmap.GetPixel(x, y)))
                    .Count(pixel => pixel.ToArgb() == color.ToArgb());
            }
        }

        [Fact]
        public void ScreenDrawingMarksEnabledTransitionsOnlyInTheTokenGame()
        {
            PetriNet net = EnabledNet();

            // More than 50 black pixels shows that design mode drew something. Red appears only in
            // the token game mode, where the enabled transition is marked.
            Assert.True(CountPixels(net, AppMode.DesignMode, Everywhere, Color.Black) > 50);
            Assert.Equal(0, CountPixels(net, AppMode.DesignMode, Everywhere, Color.Red));
            Assert.True(CountPixels(net, AppMode.TokenGameSimulationMode, Everywhere, Color.Red) > 20);
        }

        /// <summary>
        /// Draws the net in design mode into an SVG file and gives the texts drawn.
        /// </summary>
        internal static string[] DrawSvgTexts(PetriNet net)
        {
            // GetTempFileName creates an empty file. The finally block deletes it even when
            // loading the file or an assertion fails.
            string file = Path.GetTempFileName();
            try
            {
                // The file is loaded only after the using block has disposed the adapter, so by
                // then it must hold a whole SVG document that XDocument can parse.
                using (SVGGraphicsAdapter svg = new SVGGraphicsAdapter(file))
                {
                    net.Draw(svg, AppMode.DesignMode);
                }
                XDocument document = XDocument.Load(file);
                Assert.Equal("svg", document.Root.Name.LocalName);
                // Elements are matched by local name, so the SVG namespace doesn't affect the
                // search.
                return document.Descendants().Where(e => e.Name.LocalName == "text").Select(e => e.Value).ToArray();
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SvgExportIsWellFormedAndHoldsTheNames()
        {
            PetriNet net = EnabledNet();
            // ShowNames is shared by all tests, so it is reset in finally even if an assertion
            // fails.
            VisualizeSettings.ShowNames = true;
            try
            {
                string[] texts = DrawSvgTexts(net);
                Assert.Contains("Place1", texts);
                Assert.Contains("Transition1", texts);
                // "2" is here both the arc weight and the place's token count.
                Assert.Contains("2", texts);
            }
            finally
            {
                VisualizeSettings.ShowNames = false;
            }
        }
    }
}
