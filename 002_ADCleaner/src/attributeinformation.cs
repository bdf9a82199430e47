using System;
using System.Collections.Generic;
using System.Linq;
using ElreVan.Utilities;

namespace ADCleaner
{
    /// <summary>
    /// Class to create an object contains the required information of an attribute 
    /// in the home grid
    /// </summary>
    public class AttributeInformation
    {
        /// <summary>
        /// local field represents the list of attributes to load
        /// </summary>
        private List<string> attributesToLoad = new List<string>();
        /// <summary>
        /// Create a new instance of the attribute information
        /// with specified attributes to load
        /// </summary>
        /// <param name="attributesToLoad">list of attributes to load</param>
        public AttributeInformation(List<string> attributesToLoad)
        {
            // attributesToLoad must not be null; its Count is read for the trace before copying.
            Tracer.LogEntrace(attributesToLoad.Count);
            {
                // The items are copied, so later changes to the caller's list do not reach this
                // object.
                this.attributesToLoad.AddRange(attributesToLoad);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Property represents the list of attributes to load
        /// </summary>
        public List<string> AttributesToLoad
        {
            // Returns the internal list itself; callers that edit it change this object's list.
            get { return this.attributesToLoad; }
        }
        /// <summary>
        /// local field for the property name
        /// </summary>
        private string propertyName = string.Empty;
        /// <summary>
        /// local field for the schema attribute
        /// </summary>
        private string schemaAttribute = string.Empty;
        /// <summary>
        /// Create a new instance of the attribute information
        /// with a specified attribute
        /// </summary>
        /// <param name="equivSchemaAttr">schema attribute</param>
        public AttributeInformation(string equivSchemaAttr)
        {
            Tracer.LogEntrace(equivSchemaAttr);
            {
                // schemaAttribute keeps the value as given, null or empty included; only a
                // non-empty name is added to the load list.
                schemaAttribute = equivSchemaAttr;
                if (!string.IsNullOrEmpty(equivSchemaAttr))
                    attributesToLoad.Add(equivSchemaAttr);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Create a new instance of the attribute information
        /// with specified attributes to load
        /// </summary>
        /// <param name="equivSchemaAttribute">schema attribute</param>
        /// <param name="attributesToLoad">list of attributes to load</param>
        public AttributeInformation(string equivSchemaAttribute, List<string> attributesToLoad)
        {
            // Unlike the other constructors taking a schema attribute, this one leaves
            // SchemaAttribute empty.
            Tracer.LogEntrace(attributesToLoad.Count, equivSchemaAttribute);
            {
                // Given attributes come first and the schema attribute last; duplicates are kept,
                // so ["cn", "mail"] with "mail" gives ["cn", "mail", "mail"].
                this.attributesToLoad.AddRange(attributesToLoad);
                if (!string.IsNullOrEmpty(equivSchemaAttribute))
                    this.attributesToLoad.Add(equivSchemaAttribute);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Create a new instance of the attribute information with 
        /// a schema attribute, a property name and a flag
        /// </summary>
        /// <param name="equivSchemaAttribute">schema attribute that will
        /// be added to the attributes to load</param>
        /// <param name="propertyName">name of the property</param>
        /// <param name="isCustomDefined">is the attribute defined by the user;
        /// true:  attribute defined by the user; 
        /// false: attribute defined by adcleaner</param>
        public AttributeInformation(string equivSchemaAttribute,
            string propertyName, bool isCustomDefined)
        {
            Tracer.LogEntrace(equivSchemaAttribute, propertyName, isCustomDefined);
            {
                // Constructors that do not set propertyName leave it empty and isCustomDefined
                // false.
                schemaAttribute = equivSchemaAttribute;
                this.isCustomDefined = isCustomDefined;
                this.propertyName = propertyName;
                if (!string.IsNullOrEmpty(equivSchemaAttribute))
                    attributesToLoad.Add(equivSchemaAttribute);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Create a new instance of the attribute information with 
        /// a schema attribute, a property name and a flag
        /// </summary>
        /// <param name="equivSchemaAttribute">schema attribute that will
        /// be added to the attributes to load</param>
        /// <param name="attributesToLoad">list of attributes to load</param>
        /// <param name="propertyName">name of the property</param>
        /// <param name="isCustomDefined">is the attribute defined by the user;
        /// true:  attribute defined by the user; 
        /// false: attribute defined by adcleaner</param>
        public AttributeInformation(string equivSchemaAttribute,
            List<string> attributesToLoad, string propertyName, bool isCustomDefined)
        {
            Tracer.LogEntrace(equivSchemaAttribute, propertyName, isCustomDefined, attributesToLoad.Count);
            {
                schemaAttribute = equivSchemaAttribute;
                // Same order and duplicate rule as the two-argument list constructor.
                this.attributesToLoad.AddRange(attributesToLoad);
                if (!string.IsNullOrEmpty(equivSchemaAttribute))
                    this.attributesToLoad.Add(equivSchemaAttribute);
                this.isCustomDefined = isCustomDefined;
                this.propertyName = propertyName;
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Indicates whether the attribute is user defined
        /// true: attribute defined by the user; 
        /// false: attribute defined by adcleaner
        /// </summary>
        private bool isCustomDefined;
        /// <summary>
        /// Property represents the name of the property
        /// </summary>
        public string PropertyName
        {
            get { return this.propertyName; }
        }
        /// <summary>
        /// Property gets a value indicating whether 
        /// the attribute is user defined
        /// true: attribute defined by the user; 
        /// false: attribute defined by adcleaner
        /// </summary>
        public bool IsCustomdefined
        {
            get { return isCustomDefined; }
        }
        /// <summary>
        /// Property represents the schema attribute
        /// </summary>
        public string SchemaAttribute
        {
            get { return schemaAttribute; }
        }

    }
}
