/*
 * Keeps two XML files beside the library assembly: a delete-policy list and a licensed-scope
 * record. Policy entries are read from a given path into DeletePolicyDetails objects. They are
 * written back by replacing the whole file under an ADCLEANER_DeletePolicy root. The licensed
 * scope stores a GUID string, a name and an ObjectType. When that file is missing, both scope
 * readers fall back to the current Active Directory domain and save it as the scope, so the first
 * read creates the file and later reads parse it.
 */
using ElreVan.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using System.IO;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices;
using System.Security.Principal;
using System.Reflection;

namespace ADCleanerLibrary
{
    public class AllDeletePolicy
    {
        private static string deletePolicyXMLPath = null;
        private static string licensedScopeXml = null;

        /// <summary>
        /// Built once from the executing assembly's folder and cached in the static field; later
        /// gets return the cached string.
        /// </summary>
        public static string DeletePolicyXMLPath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (deletePolicyXMLPath == null)
                {
                    deletePolicyXMLPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DeletePolicy.xml");
                    return deletePolicyXMLPath;
                }
                else
                    return deletePolicyXMLPath;
            }
        }

        /// <summary>
        /// The backing field is only read here, so while it stays null each get combines the
        /// assembly folder with LicensedScope.xml again.
        /// </summary>
        public static string LicensedScopeXMLPath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (licensedScopeXml == null)
                    return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LicensedScope.xml");
                else
                    return licensedScopeXml;
            }
        }

        /// <summary>
        /// Gets the notification lists.
        /// </summary>
        /// <returns>user details list.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<DeletePolicyDetails> GetNotificationList(string deletePolicyXMLPath)
        {
            Tracer.LogEntrace(deletePolicyXMLPath);
            List<DeletePolicyDetails> settingsDetails = new List<DeletePolicyDetails>();
            // A missing file is not treated as an error: it is logged and an empty list is
            // returned.
            if (File.Exists(deletePolicyXMLPath))
            {

                XElement settingsfile = XElement.Load(deletePolicyXMLPath);
                // Each child node of the root becomes one DeletePolicyDetails, kept in document
                // order.
                foreach (XElement node in settingsfile.Nodes())
                    settingsDetails.Add(DeletePolicyDetails.GetClassFromXElement(node));
            }
            else
            {
                Tracer.Log("Policy details not found");
            }
            Tracer.LogExit(settingsDetails.Count);
            return settingsDetails;
        }

        /// <summary>
        /// Saves the new notification details.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveNewNotification(List<DeletePolicyDetails> newDetails)
        {
            Tracer.LogEntrace(newDetails.Count);
            // File.Delete does nothing when the file is absent, so a first save works too. The
            // file is then rebuilt from newDetails alone, so any entry left out of the list is
            // dropped.
            File.Delete(DeletePolicyXMLPath);
            XElement ruleDefaults = new XElement("ADCLEANER_DeletePolicy");
            foreach (DeletePolicyDetails ds in newDetails)
                ruleDefaults.Add(DeletePolicyDetails.GetXElementFromClass(ds));
            // An empty list still writes a root element with no children, which
            // GetNotificationList reads back as an empty list.
            ruleDefaults.Save(DeletePolicyXMLPath);
            Tracer.LogExit();
        }

        /// <summary>
        /// Saves the licensed scope.
        /// </summary>
        /// <param name="guidOf_Licensed_Scope">Licensed OU guid value.</param>
        /// <param name="name_Licensed_Scope">Licensed OU name.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveLicensedScope(string guidOf_Licensed_Scope, string name_Licensed_Scope, ObjectType objectType)
        {
            Tracer.LogEntrace();
            if (File.Exists(LicensedScopeXMLPath))
                File.Delete(LicensedScopeXMLPath);

            // Both readers look up the element names Guid, Name and ObjectType. The enum is
            // written as its name, which Enum.Parse later turns back into an ObjectType.
            XElement licensedScope = new XElement("LicenseScope");
            licensedScope.Add(new XElement("Guid", guidOf_Licensed_Scope));
            licensedScope.Add(new XElement("Name", name_Licensed_Scope));
            licensedScope.Add(new XElement("ObjectType", objectType));
            licensedScope.Save(LicensedScopeXMLPath);
            Tracer.LogExit();
        }

        /// <summary>
        /// Gets the licensed scope guid lists.
        /// </summary>
        /// <returns>Guid list of objects.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<string> GetLicensedScopeGuidList(out ObjectType objectType)
        {
            Tracer.LogEntrace();
            List<string> licensedscope = new List<string>();

            if (File.Exists(LicensedScopeXMLPath))
            {
                XElement licensedScope = XElement.Load(LicensedScopeXMLPath);
                // The Guid element may hold several GUIDs separated by ','. For example, "g1,g2"
                // gives two entries.
                licensedscope = licensedScope.Element("Guid").Value.Split(',').ToList<string>();
                // The stored text must match an ObjectType name, otherwise Enum.Parse throws.
                objectType = (ObjectType)Enum.Parse(typeof(ObjectType), licensedScope.Element("ObjectType").Value);
            }
            else
            {
                // Without a saved scope the whole current domain is licensed. Its GUID becomes the
                // only list entry, and the scope is saved with ObjectType.Domain, so the next call
                // takes the file branch.
                DirectoryEntry currentdomain = Domain.GetCurrentDomain().GetDirectoryEntry();
                string guidOfcurrentDomain = currentdomain.Guid.ToString();
                licensedscope.Add(guidOfcurrentDomain);
                string name_Licensed_Scope = currentdomain.Name;
                objectType = ObjectType.Domain;
                SaveLicensedScope(guidOfcurrentDomain, name_Licensed_Scope, objectType);
            }

            Tracer.LogExit(licensedscope);
            return licensedscope;
        }

        /// <summary>
        /// Gets the name for the licensed Scope.
        /// </summary>
        /// <returns>Name of the Licsensed object.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetLicensedScopeName(out ObjectType objectType)
        {
            Tracer.LogEntrace();
            string licensedscope = string.Empty;
            if (File.Exists(LicensedScopeXMLPath))
            {
                XElement licensedScope = XElement.Load(LicensedScopeXMLPath);
                // Only the Name element is returned here; the GUIDs are read by
                // GetLicensedScopeGuidList.
                licensedscope = licensedScope.Element("Name").Value.ToString();
                objectType = (ObjectType)Enum.Parse(typeof(ObjectType), licensedScope.Element("ObjectType").Value);
            }
            else
            {
                string guidOfcurrentDomain, name_Licensed_Scope;
                // Same domain fallback as GetLicensedScopeGuidList, writing the file so that both
                // readers agree afterwards.
                DirectoryEntry currentdomain = Domain.GetCurrentDomain().GetDirectoryEntry();
                guidOfcurrentDomain = currentdomain.Guid.ToString();
                licensedscope = currentdomain.Name;
                objectType = ObjectType.Domain;
                SaveLicensedScope(guidOfcurrentDomain, licensedscope, objectType);
            }

            Tracer.LogExit(licensedscope);
            return licensedscope;
        }

    }
}
