/*
 * Stores, for each named filter, a list of selected column names in an XML file beside the
 * executable. The singleton's static initialization runs the private constructor, which loads that
 * file once into a shared root element. Reads look for the Filter child whose FilterName matches
 * and split its SelectedColumnName value on commas. Writes replace that child and save the whole
 * tree back to the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ADCleaner
{
 public class FilterWithAttributesToLoad
 {
 #region Fields

 static readonly FilterWithAttributesToLoad instance = new FilterWithAttributesToLoad();
 private static string settingsXMLPath;
 private static XElement settingXElement;

 #endregion
 private FilterWithAttributesToLoad()
 {
 Tracer.LogEntrace();
 if (File.Exists(SettingsXMLPath))
 settingXElement = XElement.Load(SettingsXMLPath);
 Tracer.LogExit();
 }
 public static string SettingsXMLPath
 {
 get
 {
 Tracer.LogEntrace();
 if (settingsXMLPath == null)
 settingsXMLPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "FilterSettings.xml");
 Tracer.LogExit(settingsXMLPath);
 return settingsXMLPath;
 }
 }
 public static List<string> GetSelectedFilterColumns(string filter)
 {
 Tracer.LogEntrace(filter);
 List<string> selectedCols = new List<string>();
 if (settingXElement != null)
 {
 foreach (XElement xE in settingXElement.Elements())
 {
 XAttribute XAtt = xE.Attribute("FilterName");
 // Every child element must carry a FilterName attribute.
 if (XAtt.Value == filter)
 {
 XAttribute cols = xE.Attribute("SelectedColumnName");
 string str = cols.Value;
 // "cn,mail" yields ["cn","mail"], and an empty value yields a single empty string.
 selectedCols = str.Split(',').ToList<string>();
 break;
 }
 }
 }
 // Returns an empty list when no file was loaded or no filter matches.
 Tracer.LogExit(selectedCols.Count);
 return selectedCols;
 }
 public static void SetSelectedFilterColumns(string filter, List<string> selectedCols)
 {
 Tracer.LogEntrace(filter, selectedCols.Count);
 XElement xEFilter = null;
 if (settingXElement != null)
 xEFilter = settingXElement;
 else
 {
 xEFilter = new XElement("Filters");
 settingXElement = xEFilter;
 }
 foreach (XElement xE in xEFilter.Elements())
 {
 XAttribute XAtt = xE.Attribute("FilterName");
 if (XAtt.Value == filter)
 {
 // Only the first match is removed, and the loop stops at once so it does not go on over the
 // changed tree.
 xE.Remove();
 break;
 }
 }
 XName xName = @"Filter";
 // Joins the columns with commas, so ["cn","mail"] is stored as "cn,mail".
 XElement xE1 = new XElement(xName, new XAttribute(@"FilterName", filter), new XAttribute(@"SelectedColumnName", string.Join(@",", selectedCols.ToArray())));
 settingXElement.Add(xE1);
 xEFilter.Save(FilterWithAttributesToLoad.SettingsXMLPath);
 Tracer.LogExit();
 }
 }
}
