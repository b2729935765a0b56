/*
 * Writes nets to PNML and reads single elements back, checking both the XML layout and the values
 * restored. The static constructor sets the tool name and version that XmlHelper uses for
 * toolspecific sections. Write opens the pnml and net elements itself and calls WritePNML between
 * them. Elements are then rebuilt from nodes of that document against a fresh net. Places and
 * transitions are added first, so that the arc can find its ends by id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using PetriNetBase.Mtff;
using PetriNetBase.Reward;
using PetriNetBase.Sensitivity;
using Xunit;

namespace PetriNetBase.Tests
{
    public class PnmlTests
    {
        /// <summary>
        /// Runs once before any test of this class. The toolspecific check near the end depends on
        /// version 1.2 set here, since its 1.3 section counts as later.
        /// </summary>
        static PnmlTests()
        {
            XmlHelper.ToolName = "PetriNetBase.Tests";
            XmlHelper.ToolVersion = new Version(1, 2);
        }

        /// <summary>
        /// Writes the net the way a host does: the root net inside pnml/net.
        /// </summary>
        internal static XmlDocument Write(PetriNet net)
        {
            StringWriter text = new StringWriter();
            // Disposing the XmlWriter flushes its buffer into the StringWriter before the text is
            // read.
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                writer.WriteStartElement("pnml");
                writer.WriteStartElement("net");
                writer.WriteAttributeString("id", net.Id);
                net.WritePNML(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            XmlDocument document = new XmlDocument();
            // Reloading the text into an XmlDocument lets the tests query it with XPath.
            document.LoadXml(text.ToString());
            return document;
        }

        [Fact]
        public void WholeNetIsWrittenAndEachElementReadsBack()
        {
            // Gives the net one element of each kind the reader must restore: capacity, colour, a
            // uniform distribution, a weighted inhibitor arc with a bend point, and a subnet
            // behind a coarse transition.
            PetriNet net = new PetriNet("n0", "Net");
            Place place = net.AddPlace(new Point(10, 20));
            place.InitialTokenCount = 3;
            place.Capacity = new CapacityInt(7);
            place.FillColor = Color.Yellow;
            Transition transition = net.AddTransition(new Point(60, 20), TransitionOrientation.Horizontal);
            transition.Distrib = new Distribution(Distribution.DistributionType.Uniform, 0.5, 1.5);
            Edge arc = net.AddEdge(place, transition, new List<Point> { new Point(30, 40) });
            arc.Weight = 4;
            arc.Inhibitor = true;
            PetriNet subnet = net.AddSubnet();
            net.AddCoarseTransition(new Point(120, 20), subnet);
            subnet.AddPlace(new Point(5, 5));

            StateRewardConfiguration reward = new StateRewardConfiguration("rewards");
            reward.PlaceRateRewards.Add(new SimpleReward() { ElementId = place.Id, ElementName = place.Name, ScaleFactor = 2 });
            net.StateRewardConfigurationCollection.Add(reward);
            net.SensitivityNetParameterCollection.Add(new SensitivityNetParameter() { Name = "rate", DefaultValue = 1.5 });
            SensitivityConfiguration sensitivity = new SensitivityConfiguration() { Name = "faster" };
            sensitivity["rate"] = 3;
            net.SensitivityConfigurationCollection.Add(sensitivity);
            net.CurrentSensitivityConfiguration = sensitivity;
            net.MtffFailureConfigurationCollection.Add(new MtffFaultConfiguration("faults"));

            XmlDocument document = Write(net);
            XmlElement root = document.DocumentElement["net"];

            // Every configuration collection is written under the root net's toolspecific element.
            // The current sensitivity configuration is stored by its name.
            XmlNode settings = root["toolspecific"];
            Assert.Equal("rewards", settings.SelectSingleNode("reward-configs//ConfigurationName").InnerText);
            Assert.Equal("rate", settings.SelectSingleNode("sensitivity-parameters//Name").InnerText);
            Assert.Equal("faster", settings.SelectSingleNode("sensitivity-configs//Name").InnerText);
            Assert.Equal("faster", settings["current-sensitivity-config"].InnerText);
            Assert.Equal("faults", settings.SelectSingleNode("mtff-failure-configs//ConfigurationName").InnerText);
            // A declarations element is expected even though the test declares nothing.
            Assert.NotNull(root.SelectSingleNode("declaration/structure/declarations"));
            // The subnet becomes a page carrying its own id, with the coarse transition's name in
            // the page's toolspecific element. The subnet's place sits inside that page, not among
            // the root net's places.
            Assert.Equal(subnet.Id, root.SelectSingleNode("page").Attributes["id"].Value);
            Assert.Equal(subnet.Name, root.SelectSingleNode("page/toolspecific/coarsetransition/name/text").InnerText);
            Assert.Single(root.SelectNodes("page/place"));

            PetriNet loaded = new PetriNet("n0", "Net");
            Place placeRead = new Place(loaded, root.SelectSingleNode("place"));
            Transition transitionRead = new Transition(loaded, root.SelectSingleNode("transition"));
            loaded.AddPlace(placeRead);
            loaded.AddTransition(transitionRead);
            // The Edge constructor resolves source and target by id in the net it is given, so the
            // place and transition must be added first. The test near the end shows that an
            // unknown source is refused.
            Edge arcRead = new Edge(loaded, root.SelectSingleNode("arc"), null);

            Assert.Equal(place.Id, placeRead.Id);
            Assert.Equal("Place1", placeRead.Name);
            Assert.Equal(3, placeRead.InitialTokenCount);
            Assert.Equal(7, placeRead.Capacity.Value);
            // Colours are compared through ToArgb because Color equality also compares the name.
            Assert.Equal(Color.Yellow.ToArgb(), placeRead.FillColor.ToArgb());
            Assert.Equal(new Point(60, 20), transitionRead.Coordinate);
            Assert.Equal(TransitionOrientation.Horizontal, transitionRead.Orientation);
            Assert.Equal(Distribution.DistributionType.Uniform, transitionRead.Distrib.Type);
            // GetParam(2) gives the second parameter the distribution was built with, 1.5.
            Assert.Equal(1.5, transitionRead.Distrib.GetParam(2));
            Assert.Same(placeRead, arcRead.Source);
            Assert.Same(transitionRead, arcRead.Target);
            Assert.Equal(4, arcRead.Weight);
            Assert.True(arcRead.Inhibitor);
            Assert.Equal(new[] { new Point(30, 40) }, arcRead.Points);
        }

        [Fact]
        public void ArcWithAnUnknownEndIsRefused()
        {
            XmlDocument document = new XmlDocument();
            // No element with the source id "nowhere" exists in the empty net the arc is read
            // against.
            document.LoadXml("<arc id=\"a1\" source=\"nowhere\" target=\"id2\"><inscription><text>1</text></inscription></arc>");

            PNException.PNInvalidArgumentException error = Assert.Throws<PNException.PNInvalidArgumentException>(
                () => new Edge(new PetriNet("n0", "Net"), document.DocumentElement, null));
            Assert.Equal(PNException.PNException.Errors.UnknownEdgeSourceAtXmlLoad, error.ErrorCode);
            // The error carries a code naming the unknown source, and its internal message names
            // the source end.
            Assert.Contains("source", error.InternalErrorMessage);
        }

        [Fact]
        public void ToolspecificDataOfAnotherToolOrALaterVersionIsIgnored()
        {
            XmlDocument document = new XmlDocument();
            // Neither section applies. The first names this tool but version 1.3, which is later
            // than the 1.2 set in the static constructor; the second names another tool. The
            // capacity therefore stays unlimited.
            document.LoadXml("<place id=\"p1\"><name><text>P</text></name>" +
                "<toolspecific tool=\"PetriNetBase.Tests\" version=\"1.3\"><capacity>4</capacity></toolspecific>" +
                "<toolspecific tool=\"Other\" version=\"1.0\"><capacity>5</capacity></toolspecific></place>");

            Place place = new Place(new PetriNet("n0", "Net"), document.DocumentElement);
            Assert.True(place.Capacity.IsUnlimited);
        }
    }
}
