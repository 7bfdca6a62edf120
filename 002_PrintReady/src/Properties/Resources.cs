namespace PrintReady.Properties
{
    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("PrintReady.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>Caption of the mapping grid's column that names what is mapped.</summary>
        internal static string MappingType => ResourceManager.GetString("MappingType");

        /// <summary>Caption of the mapping grid's template column.</summary>
        internal static string Target => ResourceManager.GetString("Target");

        /// <summary>Caption of the mapping grid's query column.</summary>
        internal static string Source => ResourceManager.GetString("Source");
    }
}
