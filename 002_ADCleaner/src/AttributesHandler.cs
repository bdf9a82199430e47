/*
 * Reads each report family's schema attribute names once from the directory and caches them. It
 * also builds fixed tables that pair display keys with AttributeInformation, one for users and one
 * for computers. From these it works out the column lists a report needs. Each public method maps
 * a ReportType to the user set or the computer set, then combines that set with the columns the
 * caller selected. This yields the attributes to load, the names left unselected, and the schema
 * columns to bind. All tables are static and filled on first access, so every caller shares the
 * same instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.DirectoryServices;
using ADCleanerLibrary.Utilities;
using ElreVan.Utilities;
using ElreVan.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.CompilerServices;



namespace ADCleaner
{
    /// <summary>
    /// Static-only holder. Every lookup goes through the lazily filled fields below, so the order
    /// of first calls does not matter: any getter fills whatever it depends on.
    /// </summary>
    public class AttributesHandler
    {
        /// <summary>
        /// Lower-cased schema attribute names for the user report family. It stays null until
        /// UsersSchemaAttributes first runs, and then holds the same list for the rest of the
        /// process.
        /// </summary>
        private static List<string> usersSchemaAttributes;
        /// <summary>
        /// Same as usersSchemaAttributes, for the computer report family. It is filled by
        /// ComputerSchemaAttributes.
        /// </summary>
        private static List<string> computerSchemaAttributes;

        /// <summary>
        /// Returns a new list copied from the cached schema names, so callers may add to or remove
        /// from it without touching the cache. NoInlining keeps each of these methods in its own
        /// stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetSchemaAttributes(ReportType reportType)
        {
            Tracer.LogEntrace();
            List<string> result = new List<string>();
            // Six user report types and five computer report types are listed. Any other
            // ReportType value falls through with no default case and returns an empty list.
            switch (reportType)
            {
                case ReportType.AllUsers:
                case ReportType.DisabledUsers:
                case ReportType.AccountExpiredUsers:
                case ReportType.InactiveUsers:
                case ReportType.UsersNeverLoggedOn:
                case ReportType.SelectedUsers:
                    result.AddRange(UsersSchemaAttributes); break;
                case ReportType.AllComputers:
                case ReportType.SelectedComputers:
                case ReportType.InactiveComputers:
                case ReportType.DisabledComputers:
                case ReportType.Workstations:
                    result.AddRange(ComputerSchemaAttributes); break;
            }
            Tracer.LogExit(result.Count); return result;
        }
        /// <summary>
        /// Lazily reads every mandatory and optional property name of one schema class, lower-cases
        /// it, and drops a few entries. Unlike GetSchemaAttributes, this returns the cached list
        /// itself, so a caller that changes it changes it for everyone.
        /// </summary>
        public static List<string> UsersSchemaAttributes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                // The null test is the only guard. Once the field is assigned, later calls skip
                // the directory read entirely.
                if (usersSchemaAttributes == null)
                {
                    usersSchemaAttributes = new List<string>();
                    // Binds to the ADSI path held in EncryptedStrings entry 2304. NativeObject
                    // then exposes the underlying COM object so its IADsClass members can be read.
                    DirectoryEntry de = new DirectoryEntry(EncryptedStrings.Get(2304));
                    ActiveDs.IADsClass iadsclass = (ActiveDs.IADsClass)de.NativeObject;
                    // Mandatory names go first, then optional ones, each passed through
                    // ToString().ToLower(). A name present in both lists would appear twice.
                    foreach (object obj in (object[])iadsclass.MandatoryProperties) usersSchemaAttributes.Add(obj.ToString().ToLower());
                    foreach (object obj in (object[])iadsclass.OptionalProperties) usersSchemaAttributes.Add(obj.ToString().ToLower());

                    // Each of these four lines tests for one EncryptedStrings entry but removes a
                    // different entry. List.Remove takes out only the first match and does nothing
                    // if there is none.
                    if (usersSchemaAttributes.Contains(EncryptedStrings.Get(2344))) usersSchemaAttributes.Remove(EncryptedStrings.Get(2370));
                    if (usersSchemaAttributes.Contains(EncryptedStrings.Get(2396))) usersSchemaAttributes.Remove(EncryptedStrings.Get(2458));
                    if (usersSchemaAttributes.Contains(EncryptedStrings.Get(2520))) usersSchemaAttributes.Remove(EncryptedStrings.Get(2574));
                    if (usersSchemaAttributes.Contains(EncryptedStrings.Get(2628))) usersSchemaAttributes.Remove(EncryptedStrings.Get(2650));
                }
                Tracer.LogExit(usersSchemaAttributes.Count);
                return usersSchemaAttributes;
            }
        }
        /// <summary>
        /// Mirrors UsersSchemaAttributes, but binds to EncryptedStrings entry 2672 and has its own
        /// four conditional removals. It shares the same caching and ownership rules.
        /// </summary>
        public static List<string> ComputerSchemaAttributes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                if (computerSchemaAttributes == null)
                {
                    computerSchemaAttributes = new List<string>();
                    DirectoryEntry de = new DirectoryEntry(EncryptedStrings.Get(2672));
                    ActiveDs.IADsClass iadsclass = (ActiveDs.IADsClass)de.NativeObject;
                    foreach (object obj in (object[])iadsclass.MandatoryProperties) computerSchemaAttributes.Add(obj.ToString().ToLower());
                    foreach (object obj in (object[])iadsclass.OptionalProperties) computerSchemaAttributes.Add(obj.ToString().ToLower());

                    // As in the user getter, the name tested and the name removed come from
                    // different entries. Only the first occurrence of the removed name is dropped.
                    if (computerSchemaAttributes.Contains(EncryptedStrings.Get(2720))) computerSchemaAttributes.Remove(EncryptedStrings.Get(2746));
                    if (computerSchemaAttributes.Contains(EncryptedStrings.Get(2772))) computerSchemaAttributes.Remove(EncryptedStrings.Get(2834));
                    if (computerSchemaAttributes.Contains(EncryptedStrings.Get(2896))) computerSchemaAttributes.Remove(EncryptedStrings.Get(2950));
                    if (computerSchemaAttributes.Contains(EncryptedStrings.Get(3004))) computerSchemaAttributes.Remove(EncryptedStrings.Get(3026));
                }
                Tracer.LogExit(computerSchemaAttributes.Count);
                return computerSchemaAttributes;
            }
        }

        /// <summary>
        /// Returns the cached user or computer info dictionary itself rather than a copy. Any other
        /// ReportType gives the empty dictionary created on the next line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, AttributeInformation> AttributesWithInformation(ReportType reportType)
        {
            Tracer.LogEntrace();
            Dictionary<string, AttributeInformation> result = new Dictionary<string, AttributeInformation>();
            // The case lists are the same as in GetSchemaAttributes and MappingWithInformation. A
            // new ReportType value has to be added to all three switches, or it will silently get
            // empty results.
            switch (reportType)
            {
                case ReportType.AllUsers:
                case ReportType.DisabledUsers:
                case ReportType.AccountExpiredUsers:
                case ReportType.InactiveUsers:
                case ReportType.UsersNeverLoggedOn:
                case ReportType.SelectedUsers:
                    result = UserAttrWithInfo; break;
                case ReportType.AllComputers:
                case ReportType.SelectedComputers:
                case ReportType.InactiveComputers:
                case ReportType.DisabledComputers:
                case ReportType.Workstations:
                    result = ComputerAttrWithInfo; break;
            }
            Tracer.LogExit(result.Count); return result;
        }
        /// <summary>
        /// Fixed table for the user family. Each key is the name used for a column, and the value
        /// is its AttributeInformation. The later methods read SchemaAttribute, AttributesToLoad
        /// and IsCustomdefined from these values.
        /// </summary>
        public static Dictionary<string, AttributeInformation> UserAttrWithInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                // Filled once. Dictionary.Add throws on a repeated key, so every key string in the
                // lines below must be unique.
                if (userAttrWithInfo == null)
                {
                    userAttrWithInfo = new Dictionary<string, AttributeInformation>();
                    // Entries built with the one-argument AttributeInformation constructor take a
                    // single EncryptedStrings value.
                    userAttrWithInfo.Add(EncryptedStrings.Get(3048), new AttributeInformation(EncryptedStrings.Get(3072))); userAttrWithInfo.Add(EncryptedStrings.Get(3094), new AttributeInformation(EncryptedStrings.Get(3114)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(3134), new AttributeInformation(EncryptedStrings.Get(3156))); userAttrWithInfo.Add(EncryptedStrings.Get(3164), new AttributeInformation(EncryptedStrings.Get(3186)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(3198), new AttributeInformation(EncryptedStrings.Get(3226))); userAttrWithInfo.Add(EncryptedStrings.Get(3252), new AttributeInformation(EncryptedStrings.Get(3278)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(3304), new AttributeInformation(EncryptedStrings.Get(3320))); userAttrWithInfo.Add(EncryptedStrings.Get(3376), new AttributeInformation(EncryptedStrings.Get(3412)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(3446), new AttributeInformation(EncryptedStrings.Get(3460))); userAttrWithInfo.Add(EncryptedStrings.Get(3472), new AttributeInformation(EncryptedStrings.Get(3492)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(3518), new AttributeInformation(EncryptedStrings.Get(3534))); userAttrWithInfo.Add(EncryptedStrings.Get(3564), new AttributeInformation(EncryptedStrings.Get(3578)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(3608), new AttributeInformation(EncryptedStrings.Get(3620))); userAttrWithInfo.Add(EncryptedStrings.Get(3626), new AttributeInformation(EncryptedStrings.Get(3640)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(3648), new AttributeInformation(EncryptedStrings.Get(3672))); userAttrWithInfo.Add(EncryptedStrings.Get(3696), new AttributeInformation(EncryptedStrings.Get(3714)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(3722), new AttributeInformation(EncryptedStrings.Get(3756))); userAttrWithInfo.Add(EncryptedStrings.Get(3794), new AttributeInformation(EncryptedStrings.Get(3820)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(3844), new AttributeInformation(EncryptedStrings.Get(3864))); userAttrWithInfo.Add(EncryptedStrings.Get(3900), new AttributeInformation(EncryptedStrings.Get(3928)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(3954), new AttributeInformation(EncryptedStrings.Get(3982))); userAttrWithInfo.Add(EncryptedStrings.Get(4006), new AttributeInformation(EncryptedStrings.Get(4018)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(4040), new AttributeInformation(EncryptedStrings.Get(4054))); userAttrWithInfo.Add(EncryptedStrings.Get(4068), new AttributeInformation(EncryptedStrings.Get(4084)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(4100), new AttributeInformation(EncryptedStrings.Get(4120))); userAttrWithInfo.Add(EncryptedStrings.Get(4138), new AttributeInformation(EncryptedStrings.Get(4148)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(4200), new AttributeInformation(EncryptedStrings.Get(4214))); userAttrWithInfo.Add(EncryptedStrings.Get(4226), new AttributeInformation(EncryptedStrings.Get(4240)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(4254), new AttributeInformation(EncryptedStrings.Get(4278))); userAttrWithInfo.Add(EncryptedStrings.Get(4302), new AttributeInformation(EncryptedStrings.Get(4320)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(4338), new AttributeInformation(EncryptedStrings.Get(4356))); userAttrWithInfo.Add(EncryptedStrings.Get(4374), new AttributeInformation(EncryptedStrings.Get(4396)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(4416), new AttributeInformation(EncryptedStrings.Get(4468))); userAttrWithInfo.Add(EncryptedStrings.Get(4502), new AttributeInformation(EncryptedStrings.Get(4538)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(4582), new AttributeInformation(EncryptedStrings.Get(4612))); userAttrWithInfo.Add(EncryptedStrings.Get(4654), new AttributeInformation(EncryptedStrings.Get(4694)));
                    userAttrWithInfo.Add(EncryptedStrings.Get(4742), new AttributeInformation(EncryptedStrings.Get(4798))); userAttrWithInfo.Add(EncryptedStrings.Get(4848), new AttributeInformation(EncryptedStrings.Get(4878)));
                    // From here on, entries use the three-argument constructor with true as the
                    // last argument. Some of them pass string.Empty as the first argument.
                    userAttrWithInfo.Add(EncryptedStrings.Get(4920), new AttributeInformation(EncryptedStrings.Get(4936))); userAttrWithInfo.Add(EncryptedStrings.Get(4970), new AttributeInformation(string.Empty, EncryptedStrings.Get(4998), true));
                    userAttrWithInfo.Add(EncryptedStrings.Get(5024), new AttributeInformation(string.Empty, EncryptedStrings.Get(5054), true)); userAttrWithInfo.Add(EncryptedStrings.Get(5082), new AttributeInformation(string.Empty, EncryptedStrings.Get(5152), true));
                    userAttrWithInfo.Add(EncryptedStrings.Get(5214), new AttributeInformation(string.Empty, EncryptedStrings.Get(5274), true)); userAttrWithInfo.Add(EncryptedStrings.Get(5328), new AttributeInformation(EncryptedStrings.Get(5370), EncryptedStrings.Get(5402), true));
                    userAttrWithInfo.Add(EncryptedStrings.Get(5440), new AttributeInformation(EncryptedStrings.Get(5460), EncryptedStrings.Get(5500), true)); userAttrWithInfo.Add(EncryptedStrings.Get(5520), new AttributeInformation(EncryptedStrings.Get(5596), EncryptedStrings.Get(5636), true));
                    userAttrWithInfo.Add(EncryptedStrings.Get(5706), new AttributeInformation(EncryptedStrings.Get(5750), EncryptedStrings.Get(5790), true)); userAttrWithInfo.Add(EncryptedStrings.Get(5832), new AttributeInformation(EncryptedStrings.Get(5880), EncryptedStrings.Get(5920), true));
                    userAttrWithInfo.Add(EncryptedStrings.Get(5964), new AttributeInformation(EncryptedStrings.Get(6010), EncryptedStrings.Get(6050), true)); userAttrWithInfo.Add(EncryptedStrings.Get(6092), new AttributeInformation(EncryptedStrings.Get(6144), EncryptedStrings.Get(6184), true));
                    userAttrWithInfo.Add(EncryptedStrings.Get(6232), new AttributeInformation(EncryptedStrings.Get(6290), EncryptedStrings.Get(6330), true)); userAttrWithInfo.Add(EncryptedStrings.Get(6382), new AttributeInformation(EncryptedStrings.Get(6436), EncryptedStrings.Get(6470), true));
                    userAttrWithInfo.Add(EncryptedStrings.Get(6518), new AttributeInformation(EncryptedStrings.Get(6554), EncryptedStrings.Get(6578), true)); userAttrWithInfo.Add(EncryptedStrings.Get(6612), new AttributeInformation(EncryptedStrings.Get(6656), EncryptedStrings.Get(6682), true));
                    userAttrWithInfo.Add(EncryptedStrings.Get(6722), new AttributeInformation(EncryptedStrings.Get(6756), EncryptedStrings.Get(6782), true)); userAttrWithInfo.Add(EncryptedStrings.Get(6812), new AttributeInformation(EncryptedStrings.Get(6836), EncryptedStrings.Get(6858), true));
                }
                // Unlike the schema getters, this logs its exit without a count.
                Tracer.LogExit(); return userAttrWithInfo;
            }
        }
        /// <summary>
        /// Builds the reverse of UserAttrWithInfo. An entry that is not custom-defined is keyed by
        /// its SchemaAttribute, and its MappingInformation holds the original key. A custom-defined
        /// entry keeps its own key.
        /// </summary>
        public static Dictionary<string, MappingInformation> UserAttrMapWithInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                // Built from UserAttrWithInfo on first access, so reading this property also fills
                // that table if needed.
                if (userAttrMapWithInfo == null)
                {
                    userAttrMapWithInfo = new Dictionary<string, MappingInformation>();
                    // Two non-custom entries that share a SchemaAttribute, or a SchemaAttribute
                    // equal to a custom key, would make Add throw. Such a throw would leave the
                    // field set to a partly filled dictionary. For example, "B name" mapped to
                    // schema b becomes key b with MappingInformation("B name", false).
                    foreach (KeyValuePair<string, AttributeInformation> pair in UserAttrWithInfo)
                        if (!pair.Value.IsCustomdefined) userAttrMapWithInfo.Add(pair.Value.SchemaAttribute, new MappingInformation(pair.Key, pair.Value.IsCustomdefined));
                        else if (pair.Value.IsCustomdefined) userAttrMapWithInfo.Add(pair.Key, new MappingInformation(pair.Key, pair.Value.IsCustomdefined));
                }
                Tracer.LogExit();
                return userAttrMapWithInfo;
            }
        }
        /// <summary>
        /// Fixed table for the computer family, with the same layout and key-uniqueness rule as
        /// UserAttrWithInfo.
        /// </summary>
        public static Dictionary<string, AttributeInformation> ComputerAttrWithInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                // Filled once on first access, the same way as the user table.
                if (computerAttrWithInfo == null)
                {
                    computerAttrWithInfo = new Dictionary<string, AttributeInformation>();
                    computerAttrWithInfo.Add(EncryptedStrings.Get(6880), new AttributeInformation(EncryptedStrings.Get(6910))); computerAttrWithInfo.Add(EncryptedStrings.Get(6942), new AttributeInformation(EncryptedStrings.Get(6954)));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(6960), new AttributeInformation(EncryptedStrings.Get(6974))); computerAttrWithInfo.Add(EncryptedStrings.Get(6982), new AttributeInformation(EncryptedStrings.Get(7000)));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(7008), new AttributeInformation(EncryptedStrings.Get(7048))); computerAttrWithInfo.Add(EncryptedStrings.Get(7086), new AttributeInformation(EncryptedStrings.Get(7122)));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(7156), new AttributeInformation(EncryptedStrings.Get(7180))); computerAttrWithInfo.Add(EncryptedStrings.Get(7232), new AttributeInformation(EncryptedStrings.Get(7258)));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(7284), new AttributeInformation(EncryptedStrings.Get(7308))); computerAttrWithInfo.Add(EncryptedStrings.Get(7330), new AttributeInformation(EncryptedStrings.Get(7350)));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(7370), new AttributeInformation(EncryptedStrings.Get(7392))); computerAttrWithInfo.Add(EncryptedStrings.Get(7412), new AttributeInformation(EncryptedStrings.Get(7432)));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(7458), new AttributeInformation(EncryptedStrings.Get(7474))); computerAttrWithInfo.Add(EncryptedStrings.Get(7530), new AttributeInformation(EncryptedStrings.Get(7542)));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(7580), new AttributeInformation(EncryptedStrings.Get(7598))); computerAttrWithInfo.Add(EncryptedStrings.Get(7646), new AttributeInformation(EncryptedStrings.Get(7674)));
                    // The three-argument constructor with true as its last argument appears here
                    // and on the following lines. The final entries go back to the one-argument
                    // form.
                    computerAttrWithInfo.Add(EncryptedStrings.Get(7730), new AttributeInformation(string.Empty, EncryptedStrings.Get(7758), true)); computerAttrWithInfo.Add(EncryptedStrings.Get(7784), new AttributeInformation(string.Empty, EncryptedStrings.Get(7854), true));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(7916), new AttributeInformation(string.Empty, EncryptedStrings.Get(7976), true)); computerAttrWithInfo.Add(EncryptedStrings.Get(8030), new AttributeInformation(EncryptedStrings.Get(8078), EncryptedStrings.Get(8118), true));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(8162), new AttributeInformation(EncryptedStrings.Get(8182), EncryptedStrings.Get(8222), true)); computerAttrWithInfo.Add(EncryptedStrings.Get(8242), new AttributeInformation(EncryptedStrings.Get(8284), EncryptedStrings.Get(8316), true));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(8354), new AttributeInformation(string.Empty, EncryptedStrings.Get(8384), true)); computerAttrWithInfo.Add(EncryptedStrings.Get(8412), new AttributeInformation(string.Empty, EncryptedStrings.Get(8438), true));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(8462), new AttributeInformation(EncryptedStrings.Get(8486), EncryptedStrings.Get(8508), true)); computerAttrWithInfo.Add(EncryptedStrings.Get(8530), new AttributeInformation(EncryptedStrings.Get(8582)));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(8616), new AttributeInformation(EncryptedStrings.Get(8652))); computerAttrWithInfo.Add(EncryptedStrings.Get(8696), new AttributeInformation(EncryptedStrings.Get(8726)));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(8768), new AttributeInformation(EncryptedStrings.Get(8808))); computerAttrWithInfo.Add(EncryptedStrings.Get(8856), new AttributeInformation(EncryptedStrings.Get(8912)));
                    computerAttrWithInfo.Add(EncryptedStrings.Get(8962), new AttributeInformation(EncryptedStrings.Get(8992)));
                }
                Tracer.LogExit();
                return computerAttrWithInfo;
            }
        }

        /// <summary>
        /// Picks the user or computer reverse map, keyed by schema name for ordinary entries. Any
        /// other ReportType returns an empty dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, MappingInformation> MappingWithInformation(ReportType reportType)
        {
            Tracer.LogEntrace();
            Dictionary<string, MappingInformation> result = new Dictionary<string, MappingInformation>();
            switch (reportType)
            {
                case ReportType.AllUsers:
                case ReportType.DisabledUsers:
                case ReportType.AccountExpiredUsers:
                case ReportType.InactiveUsers:
                case ReportType.UsersNeverLoggedOn:
                case ReportType.SelectedUsers:
                    result = UserAttrMapWithInfo; break;
                case ReportType.AllComputers:
                case ReportType.SelectedComputers:
                case ReportType.InactiveComputers:
                case ReportType.DisabledComputers:
                case ReportType.Workstations:
                    result = ComputerAttrMapWithInfo; break;
            }
            Tracer.LogExit(result.Count); return result;
        }
        /// <summary>
        /// Computer counterpart of UserAttrMapWithInfo, built from ComputerAttrWithInfo with the
        /// same inversion and duplicate-key rule.
        /// </summary>
        public static Dictionary<string, MappingInformation> ComputerAttrMapWithInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                if (computerAttrMapWithInfo == null)
                {
                    computerAttrMapWithInfo = new Dictionary<string, MappingInformation>();
                    // Non-custom entries are re-keyed by SchemaAttribute, while custom-defined
                    // entries keep their own key.
                    foreach (KeyValuePair<string, AttributeInformation> pair in ComputerAttrWithInfo)
                        if (!pair.Value.IsCustomdefined) computerAttrMapWithInfo.Add(pair.Value.SchemaAttribute, new MappingInformation(pair.Key, pair.Value.IsCustomdefined));
                        else if (pair.Value.IsCustomdefined) computerAttrMapWithInfo.Add(pair.Key, new MappingInformation(pair.Key, pair.Value.IsCustomdefined));
                }
                Tracer.LogExit();
                return computerAttrMapWithInfo;
            }
        }

        /// <summary>
        /// For each selected name, returns the info entry with that key. A name with no entry gets
        /// a fresh AttributeInformation built from the name itself. The keys of the result follow
        /// the order of the selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, AttributeInformation> SelectedAttToAttWithInfo(List<string> selectedAttributes, ReportType reportType)
        {
            Tracer.LogEntrace(selectedAttributes.Count);
            Dictionary<string, AttributeInformation> result = new Dictionary<string, AttributeInformation>(); Dictionary<string, AttributeInformation> d = AttributesWithInformation(reportType);
            // A name that appears twice in selectedAttributes makes Dictionary.Add throw, so the
            // selection must not contain duplicates. Key matching uses the dictionary's default
            // comparer, which is case-sensitive.
            foreach (string attr in selectedAttributes) if (d.Keys.Contains(attr)) result.Add(attr, d[attr]); else result.Add(attr, new AttributeInformation(attr));
            Tracer.LogExit(result.Count); return result;
        }

        /// <summary>
        /// Turns column names into the directory attributes that must be fetched. A known key
        /// expands to its AttributesToLoad with empty entries skipped, and any other name passes
        /// through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<string> GetEquivSchemaAttrToLoad(List<string> input, ReportType reportType)
        {
            Tracer.LogEntrace(input.Count); List<string> result = new List<string>(); Dictionary<string, AttributeInformation> d = AttributesWithInformation(reportType);
            // Example: input ["B name", "zz"], where "B name" has AttributesToLoad [b, ""]. The
            // result is [b, "zz"]. The result is not de-duplicated, so two columns that share an
            // attribute add it twice.
            foreach (string input_attr in input) if (d.Keys.Contains(input_attr)) { foreach (string al in d[input_attr].AttributesToLoad) if (!string.IsNullOrEmpty(al)) result.Add(al); } else result.Add(input_attr);
            Tracer.LogExit(result.Count); return result;
        }

        /// <summary>
        /// Builds the full list of directory attributes to request for a report. This is either
        /// everything the info table can show or only what the saved column selection needs, plus a
        /// fixed set of extra names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetAttributesToLoad(ReportType reportType)
        {
            Tracer.LogEntrace();
            List<string> result = new List<string>();
            // The saved selection for this report type comes from Settings. An empty selection is
            // treated as "show every known column", not as "show nothing".
            List<string> list_cols = Settings.GetSelectedColumns(reportType);

            // With no saved columns, every AttributesToLoad value of every info entry is gathered,
            // skipping empty strings. Otherwise the selected columns are expanded through
            // GetEquivSchemaAttrToLoad.
            if (list_cols.Count == 0) { foreach (KeyValuePair<string, AttributeInformation> pair_att_info in AttributesWithInformation(reportType)) foreach (string a in pair_att_info.Value.AttributesToLoad) if (!string.IsNullOrEmpty(a)) result.Add(a); }
            else result.AddRange(GetEquivSchemaAttrToLoad(list_cols, reportType));

            // These attributes are appended whatever columns were chosen. Each test uses
            // ElreVanIEqualityStringComparer rather than the list's default equality, and the
            // name tested and the name added are separate EncryptedStrings entries.
            if (!result.Contains(EncryptedStrings.Get(9034), new ElreVanIEqualityStringComparer())) result.Add(EncryptedStrings.Get(9066));
            // Each test runs on the list as it stands at that moment, so a name added by an
            // earlier line counts toward the later tests.
            if (!result.Contains(EncryptedStrings.Get(9098), new ElreVanIEqualityStringComparer())) result.Add(EncryptedStrings.Get(9110));
            if (!result.Contains(EncryptedStrings.Get(9122), new ElreVanIEqualityStringComparer())) result.Add(EncryptedStrings.Get(9148));
            if (!result.Contains(EncryptedStrings.Get(9174), new ElreVanIEqualityStringComparer())) result.Add(EncryptedStrings.Get(9212));
            if (!result.Contains(EncryptedStrings.Get(9250), new ElreVanIEqualityStringComparer())) result.Add(EncryptedStrings.Get(9272));
            if (!result.Contains(EncryptedStrings.Get(9294), new ElreVanIEqualityStringComparer())) result.Add(EncryptedStrings.Get(9318));
            if (!result.Contains(EncryptedStrings.Get(9342), new ElreVanIEqualityStringComparer())) result.Add(EncryptedStrings.Get(9382));
            if (!result.Contains(EncryptedStrings.Get(9422), new ElreVanIEqualityStringComparer())) result.Add(EncryptedStrings.Get(9444));
            if (!result.Contains(EncryptedStrings.Get(9466), new ElreVanIEqualityStringComparer())) result.Add(EncryptedStrings.Get(9498));
            if (!result.Contains(EncryptedStrings.Get(9530), new ElreVanIEqualityStringComparer())) result.Add(EncryptedStrings.Get(9570));

            Tracer.LogExit(result.Count);
            return result;
        }

        /// <summary>
        /// Returns the info keys the caller did not list, in dictionary order. Custom-defined keys
        /// are checked only by key. Other keys are also treated as listed when their schema
        /// attribute appears in the input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetDisplayFormat(List<string> input, ReportType reportType)
        {
            Tracer.LogEntrace(input.Count);
            List<string> result = new List<string>(); 

            // Example: info {"B name"→b, "Extra" custom} and input ["b"]. "B name" is skipped
            // because b is in the input, and "Extra" is added, giving ["Extra"]. The Contains
            // checks are case-sensitive.
            foreach (KeyValuePair<string, AttributeInformation> item in AttributesWithInformation(reportType))
                if (item.Value.IsCustomdefined) { if (!input.Contains(item.Key)) result.Add(item.Key); }
                else if (!item.Value.IsCustomdefined && !input.Contains(item.Key) && !input.Contains(item.Value.SchemaAttribute)) result.Add(item.Key);
            Tracer.LogExit(result.Count); return result;
        }

        /// <summary>
        /// Starts from a private copy of the family's schema names and removes those the caller
        /// selected. A selection can name a schema attribute directly or a display key that maps to
        /// one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetSchema(List<string> selectedColumns, ReportType reportType)
        {
            Tracer.LogEntrace(selectedColumns.Count); List<string> bindingCols = new List<string>(); bindingCols.AddRange(GetSchemaAttributes(reportType));
            Dictionary<string, AttributeInformation> d = AttributesWithInformation(reportType);
            // Example: schema [a, b, c] and selection ["b", "C name"], where "C name" maps to c,
            // gives [a]. Custom-defined keys and unknown names remove nothing, and Remove drops
            // only the first copy of a name.
            foreach (string attr in selectedColumns) if (bindingCols.Contains(attr)) bindingCols.Remove(attr); else if (d.Keys.Contains(attr)) { AttributeInformation ai = d[attr]; if (!ai.IsCustomdefined) bindingCols.Remove(ai.SchemaAttribute); }
            Tracer.LogExit(bindingCols.Count); return bindingCols;
        }

        /// <summary>
        /// Like GetSchema, but first swaps each mapped schema name for its display key and appends
        /// every custom-defined key. It then removes the selected names, so selections must use
        /// display keys for mapped columns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetSchemaPlusFormat(List<string> selectedColumns, ReportType reportType)
        {
            Tracer.LogEntrace(selectedColumns.Count, reportType.ToString()); List<string> bindingCols = new List<string>(); bindingCols.AddRange(GetSchemaAttributes(reportType));
            // A swapped key is appended at the end, so it loses the position its schema name had.
            // A mapped schema name not found in the list adds nothing. Custom keys are always
            // appended.
            foreach (KeyValuePair<string, AttributeInformation> item in AttributesWithInformation(reportType))
                if (!item.Value.IsCustomdefined) { if (bindingCols.Contains(item.Value.SchemaAttribute)) { bindingCols.Remove(item.Value.SchemaAttribute); bindingCols.Add(item.Key); } }
                else if (item.Value.IsCustomdefined) bindingCols.Add(item.Key);
            // Example: schema [a, b, c] and info {"B name"→b, "Extra" custom} give [a, c, "B
            // name", "Extra"]. A selection of ["Extra"] then leaves [a, c, "B name"].
            foreach (string output_attr in selectedColumns) if (bindingCols.Contains(output_attr)) bindingCols.Remove(output_attr);
            Tracer.LogExit(bindingCols.Count);
            return bindingCols;
        }

        /// <summary>
        /// Unlike GetSchema, this starts from the info table rather than the full schema list. It
        /// returns only the schema names of mapped columns whose key and schema name are both
        /// unselected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetRemainSchema(List<string> selectedColumns, ReportType reportType)
        {
            Tracer.LogEntrace(selectedColumns.Count); List<string> output_cols = new List<string>();
            // Example: info {"B name"→b, "C name"→c, "Extra" custom} and selection ["C name"] give
            // [b]. Custom-defined entries never appear in the result.
            foreach (KeyValuePair<string, AttributeInformation> kvp in AttributesWithInformation(reportType)) if (!kvp.Value.IsCustomdefined) { if (!selectedColumns.Contains(kvp.Key) && !selectedColumns.Contains(kvp.Value.SchemaAttribute)) output_cols.Add(kvp.Value.SchemaAttribute); }
            Tracer.LogExit(output_cols.Count); return output_cols;
        }

        #region "Variables"
        /// <summary>
        /// Lazily built caches. Each stays null until its property getter first runs, and is then
        /// shared by every later call in the process.
        /// </summary>
        static Dictionary<string, AttributeInformation> userAttrWithInfo;
        /// <summary>
        /// Depends on userAttrWithInfo. Its getter reads UserAttrWithInfo, which fills that cache
        /// first if needed.
        /// </summary>
        static Dictionary<string, MappingInformation> userAttrMapWithInfo;
        static Dictionary<string, AttributeInformation> computerAttrWithInfo;
        /// <summary>
        /// Depends on computerAttrWithInfo in the same way, through ComputerAttrWithInfo.
        /// </summary>
        static Dictionary<string, MappingInformation> computerAttrMapWithInfo;
        #endregion
    }
}
