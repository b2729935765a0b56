namespace PetriNetBase.PNException
{
    /// <summary>
    /// Error codes that are passed to the exceptions of this namespace as plain numbers. Their
    /// messages are in the ErrorCodes resource table.
    /// </summary>
    public static class PNException
    {
        public static class Errors
        {
            public const int UnknownEdgeSourceAtXmlLoad = 1001;
            public const int UnknownEdgeTargetAtXmlLoad = 1002;
            public const int EdgeBeingDrawnWithoutEnd = 1003;
        }
    }
}
