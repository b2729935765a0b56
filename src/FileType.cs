namespace PetriNetBase {
    /// <summary>
    /// Specifies whether the opened Petri net file should be in XML or in Binary format
    /// </summary>
    public enum FileType : int {
        /// <summary>
        /// The explicit values 0 and 1 keep the numeric meaning fixed if members are reordered.
        /// </summary>
        Binary = 0,
        XML = 1
    }
}
