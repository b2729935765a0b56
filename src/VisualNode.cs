using System;

namespace PetriNetBase
{
    /// <summary>
    /// Represents visual object, which can be in PN model, but is not a part of net structure.
    /// </summary>
    [Serializable]
    public abstract class VisualNode : Node
    {
        /// <summary>
        /// Static, so it is available without an instance.
        /// </summary>
        public static string ElementName()
        {
            return "VisualNode";
        }

        public VisualNode(PetriNet containingNet)
            :base(containingNet)
        { 
            
        }
    }
}
