using ElreVan.Utilities;

namespace ADCleaner
{
    /// <summary>
    /// Class to create a mapping information object
    /// </summary>
    public class MappingInformation
    {
        /// <summary>
        /// local field represents the mapping
        /// </summary>
        private string mapping = string.Empty;
        /// <summary>
        /// Create a new instance of the mapping information
        /// </summary>
        /// <param name="mapping">mapping</param>
        /// <param name="isCustomdefined">true: user defined; false: built-in</param>
        public MappingInformation(string mapping, bool isCustomdefined)
        {
            Tracer.LogEntrace(mapping, isCustomdefined);
            {
                // Both values are set only here; the class has no setters, so an instance never
                // changes after construction.
                this.mapping = mapping;
                this.isCustomDefined = isCustomdefined;
            }
            Tracer.LogExit();
        }
        /// <summary>
        /// property represents the mapping
        /// </summary>
        public string Mapping
        {
            // Returns whatever was passed in, null included; the empty default is always
            // overwritten.
            get { return mapping; }
        }
        /// <summary>
        /// Indicates whether the mapping is user defined
        /// true:  user defined; false: built-in
        /// </summary>
        private bool isCustomDefined;
        /// <summary>
        /// Gets a value indicating whether the mapping is user defined
        /// true:  user defined; false: built-in
        /// </summary>
        public bool IsCustomdefined
        {
            get { return isCustomDefined; }
        }
    }
}
