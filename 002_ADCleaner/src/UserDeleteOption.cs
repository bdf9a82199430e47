/*
 * Holds four flags that choose what is deleted along with a user, and stores them as attributes of
 * a single UserDeleteOption element in an XML file next to the executable. Saving writes all four
 * flags. Loading starts with every flag false and reads each attribute on its own, so a missing or
 * unreadable attribute leaves only that flag false and logs a message. The file path is built from
 * the assembly location once and cached.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using ElreVan.Utilities;

namespace ADCleaner
{
 public class UserDeleteOption
 {
 private const string userDeleteOptionXMLName = @"UserDeleteOption.xml";
 private const string userDeleteOption_Element = "UserDeleteOption";
 private const string deleteFolder_Attribute = "DeleteRemoteHomeFolder";
 private const string deleteProfile_Attrbute = "DeleteProfile";
 private const string deleteTerminalFolder_Attribute = "DeleteTerminalHomeFolder";
 private const string deleteTerminalProfile_Attribute = "DeleteTerminalProfile";
 private static string userDeleteOptionXMLPath;

 /// <summary>
 /// All four flags default to false, and a load falls back to that value for any attribute it
 /// cannot read.
 /// </summary>
 private bool deleteRemoteHomeFolder;
 private bool deleteProfile;
 private bool deleteTerminalHomeFolder;
 private bool deleteTerminalProfile;

 public bool DeleteRemoteHomeFolder
 {
 get { return deleteRemoteHomeFolder; }
 set { deleteRemoteHomeFolder = value; }
 }

 public bool DeleteProfile
 {
 get { return deleteProfile; }
 set { deleteProfile = value; }
 }

 public bool DeleteTerminalHomeFolder
 {
 get { return deleteTerminalHomeFolder; }
 set { deleteTerminalHomeFolder = value; }
 }

 public bool DeleteTerminalProfile
 {
 get { return deleteTerminalProfile; }
 set { deleteTerminalProfile = value; }
 }

 /// <summary>
 /// The path is built from the executing assembly's folder the first time and cached in a static
 /// field, so both branches return the same string.
 /// </summary>
 public static string UserDeleteOptionXMLPath
 {
 get
 {
 Tracer.LogEntrace();
 if (userDeleteOptionXMLPath == null)
 {
 userDeleteOptionXMLPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), userDeleteOptionXMLName);
 Tracer.LogExit(userDeleteOptionXMLPath);
 return userDeleteOptionXMLPath;
 }
 else
 {
 Tracer.LogExit(userDeleteOptionXMLPath);
 return userDeleteOptionXMLPath;
 }
 }
 }

 public static void SaveUserDeleteOption(UserDeleteOption deleteoption)
 {
 Tracer.LogEntrace();
 XName userDeleteOption_E = userDeleteOption_Element;
 XElement xE;
 // XAttribute writes each bool as "true" or "false", which Convert.ToBoolean reads back.
 xE = xE = new XElement(userDeleteOption_E,
 new XAttribute(deleteFolder_Attribute, deleteoption.DeleteRemoteHomeFolder),
 new XAttribute(deleteProfile_Attrbute, deleteoption.DeleteProfile),
 new XAttribute(deleteTerminalFolder_Attribute, deleteoption.DeleteTerminalHomeFolder),
 new XAttribute(deleteTerminalProfile_Attribute, deleteoption.DeleteTerminalProfile));

 // Saving replaces the whole file with just this one element.
 xE.Save(UserDeleteOptionXMLPath);
 Tracer.LogExit();
 }

 public static UserDeleteOption LoadUserDeleteOption()
 {
 Tracer.LogEntrace();
 UserDeleteOption deleteoption = new UserDeleteOption();
 // With no file, the caller gets all flags false.
 if (File.Exists(UserDeleteOptionXMLPath))
 {
 // The file is read outside the try blocks, so a file that is not well-formed XML throws to the
 // caller.
 XElement xE = XElement.Load(UserDeleteOptionXMLPath);
 try
 {
 // A missing attribute makes Attribute return null and throws here, and a value such as "yes"
 // fails Convert.ToBoolean; either way the flag stays false.
 deleteoption.DeleteRemoteHomeFolder = Convert.ToBoolean(xE.Attribute(deleteFolder_Attribute).Value);
 }
 catch
 {
 Tracer.Log("Attribute[deleteFolder_Attribute] is not found in UserDeleteOption Config file!");
 }
 try
 {
 deleteoption.DeleteProfile = Convert.ToBoolean(xE.Attribute(deleteProfile_Attrbute).Value);
 }
 catch
 { Tracer.Log("Attribute[deleteProfile_Attrbute] is not found in UserDeleteOption Config file!"); }

 try
 {
 deleteoption.DeleteTerminalHomeFolder = Convert.ToBoolean(xE.Attribute(deleteTerminalFolder_Attribute).Value);
 }
 catch
 {
 Tracer.Log("Attribute[deleteTerminalFolder_Attribute] is not found in UserDeleteOption Config file!");
 }
 try
 {
 deleteoption.DeleteTerminalProfile = Convert.ToBoolean(xE.Attribute(deleteTerminalProfile_Attribute).Value);
 }
 catch
 { Tracer.Log("Attribute[deleteTerminalProfile_Attribute] is not found in UserDeleteOption Config file!"); }
 }

 Tracer.LogExit(deleteoption);
 return deleteoption;
 }
 }
}
