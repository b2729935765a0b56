using System.Collections.Generic;

namespace PetriNetBase
{
    /// <summary>
    /// Segítség a Reference node változó beállításához.
    /// </summary>
    public static class ReferenceNodeHelper
    {
        /// <summary>
        /// Registered nets, each mapped to the nodes the reference picker offers.
        /// </summary>
        public static Dictionary<PetriNet, List<Node>> ReferenceNodes = new Dictionary<PetriNet, List<Node>>();
    }
}
