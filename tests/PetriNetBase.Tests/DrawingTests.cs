using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace PetriNetBase.Tests
{
    public class DrawingTests
    {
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

        private static int CountPixels(PetriNet net, AppMode mode, Color color)
        {
            using (Bitmap bitmap = new Bitmap(200, 100))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    net.Draw(new ScreenGraphicsAdapter(graphics), mode);
                }
                int count = 0;
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                            count++;
                return count;
            }
        }

        [Fact]
        public void ScreenDrawingMarksEnabledTransitionsOnlyInTheTokenGame()
        {
            PetriNet net = EnabledNet();

            Assert.True(CountPixels(net, AppMode.DesignMode, Color.Black) > 50);
            Assert.Equal(0, CountPixels(net, AppMode.DesignMode, Color.Red));
            Assert.True(CountPixels(net, AppMode.TokenGameSimulationMode, Color.Red) > 20);
        }

        [Fact]
        public void SvgExportIsWellFormedAndHoldsTheNames()
        {
            PetriNet net = EnabledNet();
            string file = Path.GetTempFileName();
            VisualizeSettings.ShowNames = true;
            try
            {
                using (SVGGraphicsAdapter svg = new SVGGraphicsAdapter(file))
                {
                    net.Draw(svg, AppMode.DesignMode);
                }
                XDocument document = XDocument.Load(file);
                Assert.Equal("svg", document.Root.Name.LocalName);
                string[] texts = document.Descendants().Where(e => e.Name.LocalName == "text").Select(e => e.Value).ToArray();
                Assert.Contains("Place1", texts);
                Assert.Contains("Transition1", texts);
                Assert.Contains("2", texts);
            }
            finally
            {
                VisualizeSettings.ShowNames = false;
                File.Delete(file);
            }
        }
    }
}
