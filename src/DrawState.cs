namespace PetriNetBase
{
    /// <summary>
    /// Indicates the current designer state and what will happen when the user moves and/or clicks the mouse
    /// </summary>
    public enum pnDrawState
    {
        /// <summary>
        /// Select Petri Net element mouse state
        /// </summary>
        dsSelect = 0,
        /// <summary>
        /// Place drawing mouse state
        /// </summary>
        dsPlace = 1,
        /// <summary>
        /// Transition drawing mouse state
        /// </summary>
        dsTransition = 2,
        /// <summary>
        /// Edge drawing mouse state
        /// </summary>
        dsEdge = 3,
        /// <summary>
        /// This value has no description of its own. Numbers 0 to 7 are assigned explicitly.
        /// </summary>
        dsEdgeDrawing = 4,
        /// <summary>
        /// Token drawing mouse state
        /// </summary>
        dsToken = 5,
        /// <summary>
        /// Moving mouse state
        /// </summary>
        dsMove = 6,
        /// <summary>
        /// Rectangle selection mouse state
        /// </summary>
        dsSelectionRectangle = 7,
    }

    /// <summary>
    /// Transition orientation enumeration. Indicates whether the transition is horizontal or vertical.
    /// </summary>
    public enum TransitionOrientation : int
    {
        /// <summary>
        /// Vertical transition
        /// </summary>
        Vertical = 0,
        /// <summary>
        /// Horizontal transition
        /// </summary>
        Horizontal = 1
    }


    /// <summary>
    /// Indicates the type of the Petri Net element
    /// </summary>
    public enum pnElementType
    {
        /// <summary>
        /// Nothing, void element
        /// </summary>
        etNothing = 0,
        /// <summary>
        /// Place
        /// </summary>
        etPlace = 1,
        /// <summary>
        /// Transition
        /// </summary>
        etTransition = 2,
        /// <summary>
        /// Edge
        /// </summary>
        etEdge = 3,
        /// <summary>
        /// Edge control point
        /// </summary>
        etEdgePoint = 4,
        /// <summary>
        /// Coarse transition (has associated inner subnet).
        /// This can be the CompositeTransition or the ColouredTransitionWithBinding
        /// </summary>
        etCoarseTransition = 5
    }

    /// <summary>
    /// Represents application mode (what user can do with application)
    /// </summary>
    public enum AppMode
    {
        DesignMode,
        TokenGameSimulationMode,
    }
}
