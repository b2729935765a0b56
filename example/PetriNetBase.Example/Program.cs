/*
 * Builds a two-place, one-transition net, plays up to three steps of the token game and writes the
 * result as a PNML file and an SVG drawing, whose paths come from the two arguments. The input
 * place starts with 5 tokens, and the arcs carry weights 2 and 3. Each step fires the first
 * enabled transition and prints the marking of every place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;

namespace PetriNetBase.Example
{
    /// <summary>
    /// Does the host's part: builds a small place/transition net, plays the token game a few
    /// steps and writes the net as PNML and as an SVG drawing.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Both output paths are required, so any other count exits with code 2 before anything
            // is built or written.
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: PetriNetBase.Example.exe <net.pnml> <net.svg>");
                return 2;
            }

            // PNML carries the tool's name and version in its toolspecific blocks.
            XmlHelper.ToolName = "PetriNetBase.Example";
            XmlHelper.ToolVersion = new Version(1, 0);
            VisualizeSettings.ShowNames = true;

            PetriNet net = new PetriNet("n0", "Example");
            Place input = net.AddPlace(new Point(60, 100));
            input.InitialTokenCount = 5;
            Place output = net.AddPlace(new Point(260, 100));
            Transition transition = net.AddTransition(new Point(160, 100), TransitionOrientation.Vertical);
            net.AddEdge(input, transition, null).Weight = 2;
            net.AddEdge(transition, output, null).Weight = 3;
            net.ResetNet();

            PrintMarking(net, "start");
            // Under the usual firing rule, the input goes 5→3→1 and the output 0→3→6, so step 3
            // finds nothing enabled and the loop ends early.
            for (int step = 1; step <= 3; step++)
            {
                List<TransitionNode> enabled = net.GetEnabledTransitions();
                if (enabled.Count == 0)
                {
                    Console.WriteLine("step {0}: no transition is enabled", step);
                    break;
                }
                net.FireTransition(enabled[0], false);
                PrintMarking(net, "step " + step + ", fired " + enabled[0].Name);
            }

            XmlWriterSettings settings = new XmlWriterSettings() { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(args[0], settings))
            {
                // WritePNML writes inside the open net element, so the wrappers and the net's id
                // and type attributes must come first.
                writer.WriteStartElement("pnml");
                writer.WriteStartElement("net");
                writer.WriteAttributeString("id", net.Id);
                writer.WriteAttributeString("type", "http://www.pnml.org/version-2009/grammar/ptnet");
                net.WritePNML(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            // The using block disposes the adapter as soon as Draw returns.
            using (SVGGraphicsAdapter svg = new SVGGraphicsAdapter(args[1]))
            {
                net.Draw(svg, AppMode.TokenGameSimulationMode);
            }
            Console.WriteLine("wrote {0} and {1}", args[0], args[1]);
            return 0;
        }

        private static void PrintMarking(PetriNet net, string when)
        {
            Console.WriteLine("{0}: {1}", when, string.Join(", ", net.GetPlaces().Select(p => p.Name + "=" + p.TokenCount)));
        }
    }
}
