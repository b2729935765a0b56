namespace PetriNetBase.Properties
{
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("PetriNetBase.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        /// <summary>
        /// The error code table, one "code;message" line per code.
        /// </summary>
        internal static string ErrorCodes
        {
            get { return ResourceManager.GetString("ErrorCodes"); }
        }
    }
}
