/*
 * Exports a list-like object to CSV by reading it through reflection: getCSVDataFromObject builds
 * the CSVData, and SaveDataAsCSV passes it to CSVExport.Export with the target path.
 */
using ElreVan.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ElreVan.Reports;

namespace ElreVan.Reports
{
    public class CSVUtil
    {
        
        public static void SaveDataAsCSV(object ReportData, string[] columnNames, string filePath)
        {
            Tracer.LogEntrace(filePath);
            CSVExport.Export(getCSVDataFromObject(new Collection<string>(columnNames), ReportData), filePath);
            Tracer.LogExit();
        }

        public static CSVData getCSVDataFromObject(Collection<string> columnNames, object ReportData)
        {
            Tracer.LogEntrace(columnNames.Count);
            // ReportData must expose an int Count property and an int-indexed Item indexer, as
            // List<T> does; both are read by name with GetProperty.
            int count = (int)ReportData.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, ReportData, null);
            Collection<Dictionary<string, string>> colDict = new Collection<Dictionary<string, string>>();

            for (int i = 0; i < count; i++)
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                object dynamicdata = ReportData.GetType().InvokeMember("Item",
                 System.Reflection.BindingFlags.GetProperty, null, ReportData, new object[] { i });


                for (int k = 0; k < columnNames.Count; k++)
                {
                    // Each item needs a public property named exactly like each column; a null
                    // value becomes an empty string, and a repeated column name makes Add throw.
                    var val = dynamicdata.GetType().InvokeMember(columnNames[k],
                    System.Reflection.BindingFlags.GetProperty, null, dynamicdata, null);
                    dict.Add(columnNames[k], val != null ? val.ToString() : string.Empty);

                }
                colDict.Add(dict);

            }

            CSVData Csvdata = new CSVData(columnNames, colDict);
            Tracer.LogExit();
            return Csvdata;
        }


    }
}
