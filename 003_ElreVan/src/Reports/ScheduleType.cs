/*
 * Defines report scheduling choices and a COM interop interface for reading Active Directory
 * system details such as user, computer, domain and forest names.
 */
using System.Runtime.InteropServices;

namespace ElreVan.Reports
{
    public enum ScheduleType
    {
        Monthly, Weekly, Daily, Once
    }

    public enum MonthlyType
    {
        Date, Day
    }

    /// <summary>
    /// Members keep default values, so January is 0 and December is 11; add one to get a calendar
    /// month number.
    /// </summary>
    public enum Months
    {
        January, February, March, April, May, June, July, August, September, October, November, December
    }
}

namespace ElreVan.Utilities
{
    /// <summary>
    /// The GUID and dual-interface attribute let a runtime COM object be cast to this interface;
    /// member order must match the COM vtable, so don't reorder or insert members.
    /// </summary>
    [Guid("5BB11929-AFD1-11D2-9CB9-0000F87A369E"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IADsADSystemInfo
        {
            string UserName
            {
                get;
            }


            string ComputerName
            {
                get;
            }


            string SiteName
            {
                get;
            }


            string DomainShortName
            {
                get;
            }


            string DomainDNSName
            {
                get;
            }


            string ForestDNSName
            {
                get;
            }


            string PDCRoleOwner
            {
                get;
            }


            string SchemaRoleOwner
            {
                get;
            }


            bool IsNativeMode
            {
                get;
            }

            string GetAnyDCName();

            string GetDCSiteName(string szServer);

            object GetTrees();

            void RefreshSchemaCache();
        }
}
