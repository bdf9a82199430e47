/*
 * Keeps the names and paths of the target containers for users and for computers, and stores them
 * as four attributes on one root element in MoveObjectsTo.xml, which sits next to the running
 * assembly. Load builds an instance from that file, or returns one with every property null if the
 * file does not exist. Save writes all four attributes, replacing nulls with empty strings, so a
 * value saved as null comes back from Load as an empty string. Both methods resolve the file
 * location through the lazily cached TargetContainersXmlPath.
 */
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using ElreVan.Utilities;

namespace ADCleaner
{
    internal class MoveObjectsTo
    {
        #region Attributes

        /// <summary>
        /// These attribute names are used by Save. Load repeats the same literals, so renaming one
        /// means changing both places.
        /// </summary>
        private const string attributeUserContainerName = "UserContainerName";
        private const string attributeUserContainerPath = "UserContainerPath";
        private const string attributeComContainerName = "ComputerContainerName";
        private const string attributeComContainerPath = "ComputerContainerPath";

        #endregion Attributes

        #region Constants

        private const string targetContainersXMLName = "MoveObjectsTo.xml";
        private const string targetContainersXMLRootName = "MoveObjectsTo";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Stays null until the TargetContainersXmlPath getter first computes it, and is then
        /// reused for the rest of the process.
        /// </summary>
        private static string targetContainersXmlPath;

        /// <summary>
        /// Null means no value has been loaded or set.
        /// </summary>
        private string userContainerName = null;
        private string userContainerPath = null;
        private string computerContainerName = null;
        private string computerContainerPath = null;

        #endregion Fields

        #region Properties

        public string UserContainerName
        {
            get { return userContainerName; }
            set { userContainerName = value; }
        }

        public string UserContainerPath
        {
            get { return userContainerPath; }
            set { userContainerPath = value; }
        }

        public string ComputerContainerName
        {
            get { return computerContainerName; }
            set { computerContainerName = value; }
        }

        public string ComputerContainerPath
        {
            get { return computerContainerPath; }
            set { computerContainerPath = value; }
        }

        public static string TargetContainersXmlPath
        {
            get
            {
                if (targetContainersXmlPath == null)
                {
                    string loc = Assembly.GetExecutingAssembly().Location;
                    // For example, an assembly at C:\Tools\ADCleaner.exe gives
                    // C:\Tools\MoveObjectsTo.xml.
                    targetContainersXmlPath = Path.Combine(Path.GetDirectoryName(loc), "MoveObjectsTo.xml");

                    return targetContainersXmlPath;
                }
                else
                    return targetContainersXmlPath;
            }
        }

        #endregion Properties

        #region Methods

        public static MoveObjectsTo Load()
        {
            Tracer.LogEntrace();
            MoveObjectsTo moveObjectsTo = new MoveObjectsTo();
            // If there is no file, Load returns the fresh instance with all four properties still
            // null.
            if (File.Exists(TargetContainersXmlPath))
            {
                XElement moveobjecttoXmlElement = XElement.Load(TargetContainersXmlPath);

                // Attribute returns null for a missing attribute, so reading .Value requires the
                // file to contain all four attributes. The root element's name is not checked.
                moveObjectsTo.UserContainerName = moveobjecttoXmlElement.Attribute("UserContainerName").Value;

                moveObjectsTo.UserContainerPath = moveobjecttoXmlElement.Attribute("UserContainerPath").Value;

                moveObjectsTo.ComputerContainerName = moveobjecttoXmlElement.Attribute("ComputerContainerName").Value;

                moveObjectsTo.ComputerContainerPath = moveobjecttoXmlElement.Attribute("ComputerContainerPath").Value;
            }
            Tracer.LogExit();
            return moveObjectsTo;
        }

        public static void Save(MoveObjectsTo moveObjectsTo)
        {
            Tracer.LogEntrace();
            XElement xelement = new XElement("MoveObjectsTo");

            // A null property is written as an empty attribute so that the saved file always
            // carries all four attributes, which Load relies on.
            if (moveObjectsTo.UserContainerName != null)
                xelement.Add(new XAttribute(attributeUserContainerName, moveObjectsTo.UserContainerName));
            else
                xelement.Add(new XAttribute(attributeUserContainerName, string.Empty));

            if (moveObjectsTo.UserContainerPath != null)
                xelement.Add(new XAttribute(attributeUserContainerPath, moveObjectsTo.UserContainerPath));
            else
                xelement.Add(new XAttribute(attributeUserContainerPath, string.Empty));

            if (moveObjectsTo.ComputerContainerName != null)
                xelement.Add(new XAttribute(attributeComContainerName, moveObjectsTo.ComputerContainerName));
            else
                xelement.Add(new XAttribute(attributeComContainerName, string.Empty));

            if (moveObjectsTo.ComputerContainerPath != null)
                xelement.Add(new XAttribute(attributeComContainerPath, moveObjectsTo.ComputerContainerPath));
            else
                xelement.Add(new XAttribute(attributeComContainerPath, string.Empty));

            // Replaces any existing file at the same path.
            xelement.Save(TargetContainersXmlPath);

            Tracer.LogExit();
        }

        #endregion Methods
    }
}
