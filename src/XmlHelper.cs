/*
 * Helpers for reading and writing PNML: matching and writing toolspecific elements tagged with the
 * tool name and version, and reading positions and text values. ToolName and ToolVersion must be
 * set before the version and toolspecific methods run, since ToolVersion is dereferenced without a
 * null check.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Globalization;

namespace PetriNetBase
{
    public static class XmlHelper
    {
        /// <summary>
        /// Fixed en-US culture for parsing numbers independently of the machine locale, e.g. '.' as
        /// decimal separator.
        /// </summary>
        private readonly static CultureInfo parseCulture = CultureInfo.CreateSpecificCulture("en-US");
        public static CultureInfo ParseCulture
        {
            get { return parseCulture; }
        }

        public static string ToolName { get; set; }
        public static Version ToolVersion { get; set; }

        public static bool ThisVersionOrEarlier(string versionString)
        {
            Version version = new Version(versionString);
            // Only major and minor are compared: with ToolVersion 2.3, "2.3.9" and "1.9" pass and
            // "2.4" fails; a string without a minor part such as "2" makes the Version constructor
            // throw.
            return version.Major < ToolVersion.Major || (version.Major == ToolVersion.Major && version.Minor <= ToolVersion.Minor);
        }


        public static XmlNode GetToolspecificNode(XmlNodeList nodelist)
        {
            foreach (XmlNode node in nodelist)
            {
                // The name check comes first, so attributes are read only on toolspecific
                // elements; the first match is returned.
                if (node.LocalName == "toolspecific" //if element is 'toolspecific'
                    && node.Attributes["tool"].InnerText == ToolName //and specific tool matches
                    && ThisVersionOrEarlier(node.Attributes["version"].InnerText) ) //and version is supported
                    return node; //return the specific node
            }

            return null; //Not found
        }

        public static Point GetPointFromNode(XmlNode positionNode)
        {
            Point result;

            try
            {
                Int32 x = Int32.Parse(positionNode.Attributes["x"].InnerText);
                Int32 y = Int32.Parse(positionNode.Attributes["y"].InnerText);
                result = new Point(x, y);
            }
            catch
            {
                // A missing or non-integer coordinate, e.g. x="12.5", yields (0,0) instead of an
                // error.
                result = new Point(0, 0);
            }

            return result;
        }

        public static string GetTextOrValue(XmlNode xnode)
        {
            if (xnode == null) return "";

            // A "text" child wins over a "value" child; a null node gives an empty string, but a
            // node with neither child throws.
            if (xnode["text"] != null)
                return xnode["text"].InnerText;
            else if (xnode["value"] != null)
                return xnode["value"].InnerText;

            else throw new System.Xml.XmlException("No such element in XML!");
        }

        public static void WriteToolspecificStart(XmlWriter writer)
        {
            // Leaves the element open; the caller writes its content and then closes it with
            // WriteToolspecificEnd.
            writer.WriteStartElement("toolspecific");
            writer.WriteAttributeString("tool", ToolName);
            writer.WriteAttributeString("version", ToolVersion.ToString());
        }

        public static void WriteToolspecificEnd(XmlWriter writer)
        {
            writer.WriteEndElement();
        }
    }
}
