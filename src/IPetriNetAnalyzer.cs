using System.Windows.Forms;

namespace PetriNetBase {
    /// <summary>
    /// Interface that should be implemented by an Petri net analyzer
    /// </summary>
    public interface IPetriNetAnalyzer {
        /// <summary>
        /// This method provides the access to the Petri Net object. This object will be analyzed and its properties will be determined
        /// </summary>
        /// <param name="pn">Analyzed Petri Net</param>
        /// <param name="owner">Forms graphics user interface</param>
        void Analyze(PetriNet pn, IWin32Window owner);
    }
}
