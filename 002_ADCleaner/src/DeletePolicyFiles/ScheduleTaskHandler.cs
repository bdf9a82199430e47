/*
 * Wraps one Windows scheduled task, looked up by name, so it can be created, given a new daily
 * schedule or run-as account, deleted, or have its settings read back. The constructor opens the
 * task once and keeps it in the task field. Every other member checks that field for null to
 * decide whether the task exists, so the handler reflects what was found at construction or made
 * by CreateTask. Exceptions inside CreateTask, ChangeScheduleTime and ChangeAccount are caught,
 * shown in an error message box and reported as a false return. The finalizer closes the opened
 * task.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using TaskScheduler;
using ElreVan.Utilities;
using System.Windows.Forms;


namespace ADCleaner.DeletePolicyFiles
{
    /// <summary>
    /// To handle scheduling new task, adding and modifying time/account etc
    /// </summary>
    public class ScheduleTaskHandler
    {
        string scheduleName;
        ScheduledTasks scheduledTask;
        /// <summary>
        /// Null means no task named scheduleName was opened at construction; CreateTask fills it
        /// in.
        /// </summary>
        TaskScheduler.Task task;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public ScheduleTaskHandler(string scheduleName)
        {
            Tracer.LogEntrace(new Object[] { scheduleName });
            this.scheduleName = scheduleName;
            scheduledTask = new ScheduledTasks();
            // A null result here makes IsTaskExist return false and makes the change methods
            // return false without touching the scheduler.
            task = scheduledTask.OpenTask(this.scheduleName);
            Tracer.LogExit();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        ~ScheduleTaskHandler()
        {
            Tracer.LogEntrace();
            if (task!=null)
                task.Close();
            Tracer.LogExit();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public Boolean IsTaskExist()
        {
            Tracer.LogEntrace();
            bool isExit=false;
            if (task != null)
                isExit=true;
            Tracer.LogExit(isExit);
            return isExit;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public Boolean CreateTask(string applicationName, string userName, string password, string parameter, Int16 hour, Int16 minutes, Int16 interVal)
        {
            // The password and the parameter string are left out of the traced arguments.
            Tracer.LogEntrace(new Object[] { applicationName, userName, hour, minutes, interVal });
            bool isSuccess = false;
            // Creates only when no task was opened; if one already exists the method returns false
            // and leaves it unchanged.
            if (task==null)
            {
                try
                {
                    task = scheduledTask.CreateTask(scheduleName);
                    task.ApplicationName = applicationName;
                    task.SetAccountInformation(userName, password);
                    task.Parameters = parameter;
                    task.Triggers.Add(new DailyTrigger(hour, minutes, interVal));
                    task.Save();
                    isSuccess = true;
                }
                catch(Exception ex)
                {
                    // Deletes by name whatever was created under scheduleName before the step that
                    // threw.
                    scheduledTask.DeleteTask(scheduleName);
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            Tracer.LogExit(isSuccess);
            return isSuccess;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void DeleteExistingScheduleTask()
        {
            Tracer.LogEntrace();
            if (task != null)
                scheduledTask.DeleteTask(scheduleName);
            Tracer.LogExit();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public Boolean ChangeScheduleTime(string userName, string password, Int16 hour, Int16 minutes, Int16 interval)
        {
            Tracer.LogEntrace(new Object[] { userName, hour, minutes, interval });
            Boolean isSucess = false;
            if (task != null)
            {
                try
                {
                    // A null or empty user name keeps the current account, so the schedule can be
                    // changed without supplying credentials again.
                    if (!string.IsNullOrEmpty(userName))
                        task.SetAccountInformation(userName, password);
                    // Clearing first leaves exactly one daily trigger after the add, and
                    // GetTaskInformation reads that trigger as Triggers[0].
                    task.Triggers.Clear();
                    task.Triggers.Add(new DailyTrigger(hour, minutes, interval));
                    task.Save();
                    isSucess = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
                isSucess = false;
            Tracer.LogExit(isSucess);
            return isSucess;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public Boolean ChangeAccount(string userName, string password)
        {
            Tracer.LogEntrace(new Object[] { userName });
            Boolean isSuccess = false;
            if (task != null)
            {
                try
                {
                    task.SetAccountInformation(userName, password);
                    task.Save();
                    isSuccess = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
                isSuccess = false;
            Tracer.LogExit(isSuccess);
            return isSuccess;
        }

        public TaskInfo GetTaskInformation
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // With no task, the returned TaskInfo keeps its default field values.
                TaskInfo taskInfo = new TaskInfo();
                if (task != null)
                {
                    taskInfo.accountName = task.AccountName;
                    // Only the first trigger's start hour and minute are reported; the interval is
                    // not read back.
                    Trigger trigger = task.Triggers[0];
                    taskInfo.hours = trigger.taskTrigger.StartHour;
                    taskInfo.minutes = trigger.taskTrigger.StartMinute;
                }
                return taskInfo;
            }
        }
    }
}
