namespace PetriNetBase {
    /// <summary>
    /// Encapsulates the execution behaviour in the RemoveOrphanEdges method of object PNController
    /// </summary>
    public enum OrphanEdgesOperationExecute : int {
        /// <summary>
        /// Orphan edges will be removed when call the RemoveOrphanEdges method
        /// </summary>
        Yes = 0,
        /// <summary>
        /// Orphan edge will not be removed when the RemoveOrphanEdges method invoked
        /// </summary>
        No = 1,
        /// <summary>
        /// Ask for the permission to remove the orphan edge when the RemoveOrphanEdges method called
        /// </summary>
        Ask = 2
    }
}
