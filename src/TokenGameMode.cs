using System;

namespace PetriNetBase
{
    /// <summary>
    /// Token Fire mode (single step or automatic run)
    /// </summary>
    public enum TokenGameMode
    {
        /// <summary>
        /// Single step
        /// </summary>
        StepByStep,
        /// <summary>
        /// Continuously run
        /// </summary>
        Run
    }
}
