using System.Xml;

namespace PetriNetBase {
    /// <summary>
    /// Interface describing object that is writeable to PNML file
    /// </summary>
    internal interface IPNMLWriteable {
        /// <summary>
        /// Saves content of object into PNML file
        /// </summary>
        /// <param name="writer">XML writer to modify in order to save the content</param>
        void WritePNML(XmlWriter writer);
    }
}
