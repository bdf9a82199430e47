/*
 * Builds fixed names and paths, all relative to the folder of the running assembly. These are the
 * schedule name, two log file paths and the scheduler executable path. Only the executable path is
 * cached after its first read.
 */
namespace ADCleanerLibrary
{
    using System.IO;
    using System.Reflection;

    public class Constants
  {
    private static string scheduleApplicationName;
   
    public static string ScheduleName
    {
      get
      {
        return "AutomationDeleteConsole";
      }
    }

    public static string LogFileLocation
    {
      get
      {
        // The path is rebuilt on every read and is based on the assembly's folder, not the working
        // directory.
        return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),@"logs\log.txt");
      }
    }

    public static string ScheduleLogFileLocation
    {
        get
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),@"logs\ScheduleLoginfo\log.txt");
        }
    }
        public static string ScheduleApplicationName
        {
            get
            {
                // The first read fills the cache. The assembly's location does not change while it
                // is loaded, so later reads return the same string.
                if (scheduleApplicationName == null)
                {
                    scheduleApplicationName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"ADCleanerScheduler.exe");
                    return scheduleApplicationName;

                }
                else
                {
                    return scheduleApplicationName;
                }
            }
        }
  }
}
