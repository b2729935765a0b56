namespace PetriNetBase
{
    /// <summary>
    /// Toolbox buttons resize style (if the size of the toolbox is changed, in what way the buttons resize)
    /// </summary>
    public enum ToolboxButtonsResizeStyle
    {
        /// <summary>
        /// The buttons stay the same, they just align continueously in the center
        /// </summary>
        Center,

        /// <summary>
        /// The buttons are extended in such a way so they fill up the whole row
        /// </summary>
        Extend
    }
}
