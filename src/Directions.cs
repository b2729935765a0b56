namespace PetriNetBase
{
    /// <summary>
    /// Enumerates the directions - borders of the petri net element shapes
    /// </summary>
    public enum Directions : int
    {
        /// <summary>
        /// Represents the upper border direction of the 2D shape
        /// </summary>
        Top = 0,
        /// <summary>
        /// Represents the bottom border direction of the 2D shape
        /// </summary>
        Bottom = 1,
        /// <summary>
        /// Represents the left border direction of the 2D shape
        /// </summary>
        Left = 2,
        /// <summary>
        /// Represents the right border direction of the 2D shape
        /// </summary>
        Right = 3
    }
}
