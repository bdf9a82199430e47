/*
 * Reports whether debug mode is on. It reads Debug.xml beside the assembly, and debug is on only
 * when the text of the root element is exactly "on".
 */
namespace ADCleanerLibrary
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml.Linq;


    public class Debug
  {
    private static string debugFilePath;

    
    public static bool IsDebug()
    {
      bool TurnOn = false;

      try
      {
        XElement xelement1 = XElement.Load(Debug.DebugFilePath);
        // The comparison is case-sensitive, so "On" or "ON" leaves debug off.
        if (xelement1.Value.ToString().Equals("on"))
          TurnOn = true;
      }
      catch (FileNotFoundException ex)
      {
        // A missing file shows a message box and leaves debug off. Other load errors, such as
        // malformed XML, are not caught and reach the caller.
        MessageBox.Show(ex.Message);
      }

      return TurnOn;
    }

        
        public static string DebugFilePath
    {
      get
      {
        if (debugFilePath == null)
                debugFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),@"Debug.xml");
        
        return debugFilePath;
      }
    }
  }
}
