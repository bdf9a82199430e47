// Stand-in for the Windows Task Scheduler service and the wrapper library over it (namespace
// TaskScheduler): only the members the program calls. The service keeps each task as a file;
// so does this stand-in, one XML file per task (NAME.xml) in the folder named by the variable
// ADC_TASKS_DIR, else /var/lib/adc-tasks. The service's firing of a task at its time is played by
// fire-task.sh beside this file, which starts the stored task's ApplicationName with its
// Parameters under mono.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace TaskScheduler
{
    /// <summary>
    /// The scheduled tasks of this machine: opens, creates and deletes them by name.
    /// </summary>
    public class ScheduledTasks
    {
        /// <summary>
        /// The folder that holds the task files: ADC_TASKS_DIR, else /var/lib/adc-tasks.
        /// </summary>
        public static string TasksFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("ADC_TASKS_DIR");
                return string.IsNullOrEmpty(folder) ? "/var/lib/adc-tasks" : folder;
            }
        }

        internal static string TaskFile(string name)
        {
            return Path.Combine(TasksFolder, name + ".xml");
        }

        /// <summary>
        /// The stored task of this name, or null when there is none.
        /// </summary>
        public Task OpenTask(string name)
        {
            string file = TaskFile(name);
            return File.Exists(file) ? Task.Load(name, XElement.Load(file)) : null;
        }

        /// <summary>
        /// A new task of this name; it is stored by Save. As the service does, an existing name
        /// is refused.
        /// </summary>
        public Task CreateTask(string name)
        {
            if (File.Exists(TaskFile(name)))
                throw new ArgumentException("A task named " + name + " already exists.");
            return new Task(name);
        }

        /// <summary>
        /// Removes the stored task; false when there was none.
        /// </summary>
        public bool DeleteTask(string name)
        {
            string file = TaskFile(name);
            if (!File.Exists(file))
                return false;
            File.Delete(file);
            return true;
        }
    }

    /// <summary>
    /// One scheduled task: the program it starts, its parameters, the account it runs as and its
    /// triggers. Changes are stored by Save.
    /// </summary>
    public class Task
    {
        private readonly string name;
        private string accountName = string.Empty;
        private readonly TriggerList triggers = new TriggerList();

        internal Task(string name)
        {
            this.name = name;
        }

        public string ApplicationName { get; set; }

        public string Parameters { get; set; }

        /// <summary>
        /// The run-as account; empty for the local system account.
        /// </summary>
        public string AccountName { get { return accountName; } }

        public TriggerList Triggers { get { return triggers; } }

        /// <summary>
        /// Sets the run-as account; an empty name with a null password is the local system
        /// account. The password is not kept: the stand-in runs the task as the current user.
        /// </summary>
        public void SetAccountInformation(string accountName, string password)
        {
            this.accountName = accountName ?? string.Empty;
        }

        /// <summary>
        /// Writes the task to its file.
        /// </summary>
        public void Save()
        {
            XElement element = new XElement("Task",
                new XAttribute("Name", name),
                new XAttribute("ApplicationName", ApplicationName ?? string.Empty),
                new XAttribute("Parameters", Parameters ?? string.Empty),
                new XAttribute("AccountName", accountName));
            foreach (Trigger trigger in triggers)
                element.Add(new XElement("DailyTrigger",
                    new XAttribute("StartHour", trigger.taskTrigger.StartHour),
                    new XAttribute("StartMinute", trigger.taskTrigger.StartMinute),
                    new XAttribute("DaysInterval", trigger.taskTrigger.DaysInterval)));
            Directory.CreateDirectory(ScheduledTasks.TasksFolder);
            element.Save(ScheduledTasks.TaskFile(name));
        }

        internal static Task Load(string name, XElement element)
        {
            Task task = new Task(name);
            task.ApplicationName = (string)element.Attribute("ApplicationName");
            task.Parameters = (string)element.Attribute("Parameters");
            task.accountName = (string)element.Attribute("AccountName") ?? string.Empty;
            foreach (XElement trigger in element.Elements("DailyTrigger"))
                task.triggers.Add(new DailyTrigger((short)(int)trigger.Attribute("StartHour"),
                    (short)(int)trigger.Attribute("StartMinute"), (short)(int)trigger.Attribute("DaysInterval")));
            return task;
        }

        /// <summary>
        /// Releases the task; unsaved changes are dropped.
        /// </summary>
        public void Close()
        {
        }
    }

    /// <summary>
    /// The triggers of a task, in order.
    /// </summary>
    public class TriggerList : List<Trigger>
    {
    }

    /// <summary>
    /// The service's own record of a trigger: its start time and, for a daily trigger, the days
    /// between runs.
    /// </summary>
    public struct TaskTrigger
    {
        public ushort StartHour;
        public ushort StartMinute;
        public ushort DaysInterval;
    }

    /// <summary>
    /// When a task runs.
    /// </summary>
    public abstract class Trigger
    {
        public TaskTrigger taskTrigger;
    }

    /// <summary>
    /// Runs a task every daysInterval days at hour:minutes.
    /// </summary>
    public class DailyTrigger : Trigger
    {
        public DailyTrigger(short hour, short minutes, short daysInterval)
        {
            taskTrigger.StartHour = (ushort)hour;
            taskTrigger.StartMinute = (ushort)minutes;
            taskTrigger.DaysInterval = (ushort)daysInterval;
        }
    }
}
