namespace PetriNetBase
{
    /// <summary>
    /// Grid style - dots or lines
    /// </summary>
    public enum DesignerGridStyle
    {
        /// <summary>
        /// Lined grid
        /// </summary>
        Lines = 0,
        /// <summary>
        /// Dot grid
        /// </summary>
        Dots = 1
    }

}
