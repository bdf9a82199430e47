/*
 * Keeps report schedules as XML ".sch" files in a folder and runs each one from a
 * System.Timers.Timer. A schedule comes in as XML with an "OnlySchedule" element of attributes and
 * a "Task" element. It is parsed into a Scheduler, written to disk and given a timer in the static
 * timers dictionary under its scheduleId. Each timer carries its schedule's XML in Site.Name. On
 * Elapsed the handler rebuilds the Scheduler, works out the next interval through GetInterVal,
 * runs the static TaskExecuter when the computed run date is today, and saves status and lastRun.
 * An executer must be assigned through SaveSchedule, Start or StartSchedules before any timer
 * fires, and the static folderPath must be set before a timer fires or RemoveSchedule runs.
 */
namespace ElreVan.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Timers;
    using System.Xml.Linq;

    using ElreVan.Utilities;

    [Serializable]
    public class Scheduler
    {
        #region member variables
        public string schduleAt = string.Empty;

        /// <summary>
        /// Selects which attributes GetOnlyScheduleXElement writes and which interval method
        /// GetInterVal calls.
        /// </summary>
        public ScheduleType scheduleType;

        /// <summary>
        /// Used only by Weekly schedules. It is stored as day names joined by ";", and parsing an
        /// empty attribute sets it to null.
        /// </summary>
        public List<DayOfWeek> days = new List<DayOfWeek>();

        /// <summary>
        /// Builds a new dictionary on every read. It maps each Months value to 1..12 so
        /// GetMonthlyInterval can compare it with DateTime.Month.
        /// </summary>
        public static Dictionary<Months, int> MonthIndices
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new Dictionary<Months, int> { { Months.January, 1 }, { Months.February, 2 }, { Months.March, 3 }, { Months.April, 4 }, { Months.May, 5 }, { Months.June, 6 }, { Months.July, 7 }, { Months.August, 8 }, { Months.September, 9 }, { Months.October, 10 }, { Months.November, 11 }, { Months.December, 12 } };
            }
        }

        /// <summary>
        /// Serves as the key in timers and as the file name (id + ".sch"). GetFilePath throws for
        /// an id that would resolve outside the schedule folder.
        /// </summary>
        public string scheduleId = string.Empty;

        public string scheduleName = string.Empty;

        /// <summary>
        /// With MonthlyType.Date the fixed day number is used; any other value uses
        /// scheduleForEveryNthWeekOfMonth together with dayofWeek.
        /// </summary>
        public MonthlyType monthlyType;

        /// <summary>
        /// Number of days added to lastRun, or to today's slot, in GetDailyInterval.
        /// </summary>
        public int scheduleForEveryNdays = 1;

        /// <summary>
        /// Weekly repeat, multiplied by 7 wherever a weekly slot is pushed forward.
        /// </summary>
        public int scheduleForEveryNweeks = 1;

        /// <summary>
        /// Day of the month for MonthlyType.Date. GetMonthlyInterval compares it with the month
        /// length before using a month.
        /// </summary>
        public int scheduleForEveryDateOfMonth = 1;

        /// <summary>
        /// Which occurrence of dayofWeek in the month to use, passed as nth to GetDateToSend.
        /// </summary>
        public int scheduleForEveryNthWeekOfMonth = 1;

        /// <summary>
        /// Declared as object, but every reader casts it to List&lt;string&gt; with hours at [0]
        /// and minutes at [1]. Parsing fills it by splitting "9:30" on ':' into ["9", "30"].
        /// </summary>
        public object startingTime;

        /// <summary>
        /// Holds the string returned by the TaskExecuter after the last run and is persisted as an
        /// attribute.
        /// </summary>
        public string status = string.Empty;

        public DayOfWeek dayofWeek;

        /// <summary>
        /// Monthly only, and null when the "Months" attribute is empty.
        /// </summary>
        public List<Months> months;

        /// <summary>
        /// Date of a Once schedule. GetOnceInterval adds the startingTime hours and minutes to it.
        /// </summary>
        public DateTime once;

        /// <summary>
        /// DateTime.MinValue means never run. Several interval methods branch on that value and
        /// measure from this one otherwise.
        /// </summary>
        public DateTime lastRun;

        /// <summary>
        /// Shared by every schedule, one timer per scheduleId. Save replaces an entry, and
        /// RemoveSchedule stops and removes one.
        /// </summary>
        public static Dictionary<string, Timer> timers = new Dictionary<string, Timer>();

        /// <summary>
        /// Path used by timer_Elapsed and RemoveSchedule to find files. Start, LoadAllSchedules and
        /// LoadAllSchedulesAsString assign it; SaveSchedule and Save do not.
        /// </summary>
        public static string folderPath = string.Empty;

        /// <summary>
        /// The "Task" child of a schedule. It is copied unchanged into the saved "Schedule"
        /// element.
        /// </summary>
        public XElement taskElement;

        /// <summary>
        /// Filled by GetSchedule and GetClassFromXmlString from the computed scheduled time. It is
        /// not written to XML.
        /// </summary>
        public DateTime nextRun;

        /// <summary>
        /// Reset to DateTime.Now on every Save and persisted as "StartingDateTime". The interval
        /// methods use it to tell whether the schedule was created today.
        /// </summary>
        public DateTime startingDate;

        /// <summary>
        /// Receives the parsed "Schedule" element, with both "OnlySchedule" and "Task", and returns
        /// the text stored as status.
        /// </summary>
        public delegate string TaskExecuter(XElement obj);

        /// <summary>
        /// One executer for all timers; each Start, StartSchedules or SaveSchedule call replaces
        /// it.
        /// </summary>
        private static TaskExecuter schedulerTaskExecuter;

        #endregion

        #region Public functions

        /// <summary>
        /// Parses the XML, builds a Scheduler, then persists it and (re)starts its timer through
        /// Save. It also replaces the shared executer.
        /// </summary>
        public static void SaveSchedule(string folderPath, string xmlString, TaskExecuter taskExecuter)
        {
            Tracer.LogEntrace(folderPath);

            schedulerTaskExecuter = taskExecuter;

            Scheduler scheduler;
            // XElement.Parse throws on malformed XML. Errors while reading attributes are
            // swallowed inside GetScheduleFromXElement, so Save may receive a partly filled
            // Scheduler.
            XElement xElement = XElement.Parse(xmlString);
            GetScheduleFromXElement(xElement, out scheduler);
            Save(folderPath, scheduler);

            Tracer.LogExit();
        }

        public static void Save(string folderPath, Scheduler scheduler)
        {
            Tracer.LogEntrace(folderPath);

            // Creates the folder on first save so the file write below has a target.
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            string filePath = GetFilePath(folderPath, scheduler.scheduleId);
            Tracer.Log("File Path:- ", filePath);

            // Because this happens before serialization, a schedule saved today is seen as
            // starting today by the same-day checks in the interval methods.
            scheduler.startingDate = DateTime.Now;

            // Builds the same "Schedule" root shape that GetScheduleFromXElement reads back, so
            // saved files round-trip.
            XElement scheduleXElement = new XElement("Schedule");
            scheduleXElement.Add(GetOnlyScheduleXElement(scheduler));
            scheduleXElement.Add(scheduler.taskElement);

            scheduleXElement.Save(filePath);

            // The new timer is created before the old one is stopped. If the id was already
            // present, the entry is replaced rather than added, which would throw for a duplicate
            // key.
            Timer newTimer = StartTimer(scheduler);
            if (timers.ContainsKey(scheduler.scheduleId))
            {
                // Disabling and disposing the old timer stops it from firing with the schedule XML
                // it captured earlier.
                timers[scheduler.scheduleId].Close();
                timers[scheduler.scheduleId].Enabled = false;
                timers[scheduler.scheduleId].Dispose();
                timers[scheduler.scheduleId] = newTimer;

                Tracer.LogExit("overrides");
                return;
            }

            timers.Add(scheduler.scheduleId, newTimer);
            Tracer.LogExit("add");
        }

        /// <summary>
        /// Returns folderPath + name + ".sch" as combined, not as the full path. It first checks
        /// that the full path stays inside the folder, so for folder "C:\s" the name "..\x"
        /// resolves to "C:\x.sch" and throws.
        /// </summary>
        public static string GetFilePath(string folderPath, string name)
        {
            Tracer.LogEntrace(folderPath, name);
            string path = Path.Combine(folderPath, name + ".sch");

            // An empty folder path is treated as the current directory.
            string baseFullPath = Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath);
            // A trailing separator is added so a folder "C:\s" does not also accept paths under
            // "C:\s2".
            if (!baseFullPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                baseFullPath += Path.DirectorySeparatorChar;
            }

            string fullPath = Path.GetFullPath(path);
            // The prefix test ignores case, so paths that differ only in letter case are treated
            // as inside the folder.
            if (!fullPath.StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The schedule id must name a file inside the schedule folder.", "name");
            }

            Tracer.LogExit(path);
            return path;
        }

        /// <summary>
        /// Any exception is logged and the element built so far is returned, so callers always get
        /// a "Schedule" element.
        /// </summary>
        private static XElement GetScheduleXElement(Scheduler scheduler)
        {
            Tracer.LogEntrace();
            XElement scheduleXElement = new XElement("Schedule");
            try
            {
                scheduleXElement.Add(GetOnlyScheduleXElement(scheduler));
                scheduleXElement.Add(scheduler.taskElement);
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
            }

            Tracer.LogExit();
            return scheduleXElement;
        }

        /// <summary>
        /// String form of the full "Schedule" element, in the same shape written to .sch files.
        /// </summary>
        public static string GetXElementFromClass(Scheduler scheduler)
        {
            Tracer.LogEntrace();
            string str = string.Empty;
            str = GetScheduleXElement(scheduler).ToString();
            Tracer.LogExit();
            return str;
        }

        /// <summary>
        /// Writes one attribute set per schedule type, each always including id, name, status,
        /// lastRun, StartingDateTime and startingTime. On any exception it logs and returns the
        /// element without the attributes of the failed Add call.
        /// </summary>
        private static XElement GetOnlyScheduleXElement(Scheduler scheduler)
        {
            Tracer.LogEntrace();
            XElement scheduleXElement = new XElement("OnlySchedule");
            try
            {
                List<string> schedulerTime = (List<string>)scheduler.startingTime;
                // Hours and minutes are rejoined as "9:30" from ["9", "30"], the reverse of the
                // split done when parsing.
                string startingTime = schedulerTime[0] + ":" + schedulerTime[1];

                Tracer.Log(scheduler.scheduleType.ToString());

                switch (scheduler.scheduleType)
                {
                    case ScheduleType.Daily:
                        // Dates use the invariant culture so DateTime.Parse with InvariantCulture
                        // reads them back. The invariant default format keeps whole seconds only,
                        // so sub-second parts of lastRun are lost.
                        scheduleXElement.Add(
                            new XAttribute("scheduleType", scheduler.scheduleType.ToString()),
                            new XAttribute("daysInterval", scheduler.scheduleForEveryNdays.ToString()),
                            new XAttribute("scheduleId", scheduler.scheduleId),
                            new XAttribute("scheduleName", scheduler.scheduleName),
                            new XAttribute("lastRun", scheduler.lastRun.ToString(CultureInfo.InvariantCulture)),
                            new XAttribute("status", scheduler.status),
                            new XAttribute("StartingDateTime", scheduler.startingDate.ToString(CultureInfo.InvariantCulture)),
                            new XAttribute("startingTime", startingTime));
                        break;
                    case ScheduleType.Monthly:
                        // Months are written by name, separated by ";", and GetMonths parses them
                        // back by name.
                        string allMonths = GetCollapsedMonths(scheduler.months);
                        if (scheduler.monthlyType == MonthlyType.Date)
                        {
                            scheduleXElement.Add(
                                new XAttribute("scheduleType", scheduler.scheduleType.ToString()),
                                new XAttribute("monthlyType", scheduler.monthlyType.ToString()),
                                new XAttribute("dateofMonth", scheduler.scheduleForEveryDateOfMonth.ToString()),
                                new XAttribute("Months", allMonths),
                                new XAttribute("scheduleId", scheduler.scheduleId),
                                new XAttribute("lastRun", scheduler.lastRun.ToString(CultureInfo.InvariantCulture)),
                                new XAttribute("startingTime", startingTime),
                                new XAttribute("status", scheduler.status),
                                new XAttribute("StartingDateTime", scheduler.startingDate.ToString(CultureInfo.InvariantCulture)),
                                new XAttribute("scheduleName", scheduler.scheduleName));
                        }
                        else
                        {
                            // Any monthly type other than Date is written with nthWeek and
                            // dayofWeek instead of dateofMonth.
                            scheduleXElement.Add(
                                new XAttribute("scheduleType", scheduler.scheduleType.ToString()),
                                new XAttribute("monthlyType", scheduler.monthlyType.ToString()),
                                new XAttribute("nthWeek", scheduler.scheduleForEveryNthWeekOfMonth.ToString()),
                                new XAttribute("dayofWeek", scheduler.dayofWeek.ToString()),
                                new XAttribute("Months", allMonths),
                                new XAttribute("scheduleName", scheduler.scheduleName),
                                new XAttribute("lastRun", scheduler.lastRun.ToString(CultureInfo.InvariantCulture)),
                                new XAttribute("status", scheduler.status),
                                new XAttribute("scheduleId", scheduler.scheduleId),
                                new XAttribute("StartingDateTime", scheduler.startingDate.ToString(CultureInfo.InvariantCulture)),
                                new XAttribute("startingTime", startingTime));
                        }

                        break;
                    case ScheduleType.Once:
                        scheduleXElement.Add(
                            new XAttribute("scheduleType", scheduler.scheduleType.ToString()),
                            new XAttribute("date", scheduler.once.ToString(CultureInfo.InvariantCulture)),
                            new XAttribute("scheduleName", scheduler.scheduleName),
                            new XAttribute("lastRun", scheduler.lastRun.ToString(CultureInfo.InvariantCulture)),
                            new XAttribute("scheduleId", scheduler.scheduleId),
                            new XAttribute("status", scheduler.status),
                            new XAttribute("StartingDateTime", scheduler.startingDate.ToString(CultureInfo.InvariantCulture)),
                            new XAttribute("startingTime", startingTime));
                        break;
                    case ScheduleType.Weekly:
                        // Days are written by name, separated by ";", so GetDays can parse them
                        // back.
                        string days = GetCollapsedDays(scheduler.days);
                        scheduleXElement.Add(
                            new XAttribute("scheduleType", scheduler.scheduleType.ToString()),
                            new XAttribute("numberofWeeks", scheduler.scheduleForEveryNweeks),
                            new XAttribute("days", days),
                            new XAttribute("lastRun", scheduler.lastRun.ToString(CultureInfo.InvariantCulture)),
                            new XAttribute("scheduleId", scheduler.scheduleId),
                            new XAttribute("status", scheduler.status),
                            new XAttribute("scheduleName", scheduler.scheduleName),
                            new XAttribute("StartingDateTime", scheduler.startingDate.ToString(CultureInfo.InvariantCulture)),
                            new XAttribute("startingTime", startingTime));
                        break;
                }
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
            }

            return scheduleXElement;
        }

        /// <summary>
        /// Joins month names with ";", for example [January, March] gives "January;March". An empty
        /// list gives an empty string.
        /// </summary>
        private static string GetCollapsedMonths(List<Months> months)
        {
            Tracer.LogEntrace();
            string allMonths = string.Empty;
            foreach (Months month in months)
            {
                if (string.IsNullOrEmpty(allMonths))
                {
                    allMonths = month.ToString();
                }
                else
                {
                    allMonths = allMonths + ";" + month.ToString();
                }
            }

            Tracer.LogExit(allMonths);

            return allMonths;
        }

        /// <summary>
        /// Reverses GetCollapsedMonths. An empty or null string returns null, and Enum.Parse throws
        /// on any segment that is not an exact month name, including an empty one from a trailing
        /// ";".
        /// </summary>
        private static List<Months> GetMonths(string months)
        {
            Tracer.LogEntrace();
            if (string.IsNullOrEmpty(months))
            {
                return null;
            }

            var monthsString = new List<Months>();
            string[] values = months.Split(new[] { ';' });
            foreach (string value in values)
            {
                monthsString.Add((Months)Enum.Parse(typeof(Months), value));
            }

            Tracer.LogExit(monthsString.Count);
            return monthsString;
        }

        /// <summary>
        /// Reverses GetCollapsedDays with the same rules: null for empty input, and Enum.Parse
        /// throws for unknown names.
        /// </summary>
        private static List<DayOfWeek> GetDays(string days)
        {
            Tracer.LogEntrace(days);
            if (string.IsNullOrEmpty(days))
            {
                Tracer.LogExit("Returning null");
                return null;
            }

            var daysOfWeeks = new List<DayOfWeek>();

            string[] values = days.Split(new[] { ';' });
            foreach (string value in values)
            {
                daysOfWeeks.Add((DayOfWeek)Enum.Parse(typeof(DayOfWeek), value));
            }

            Tracer.LogExit(daysOfWeeks.Count);
            return daysOfWeeks;
        }

        /// <summary>
        /// Joins day names with ";", for example [Monday, Friday] gives "Monday;Friday".
        /// </summary>
        private static string GetCollapsedDays(List<DayOfWeek> days)
        {
            string allDays = string.Empty;
            foreach (DayOfWeek day in days)
            {
                if (string.IsNullOrEmpty(allDays))
                {
                    allDays = day.ToString();
                }
                else
                {
                    allDays = allDays + ";" + day.ToString();
                }
            }

            return allDays;
        }

        /// <summary>
        /// Starts the timers for all the schedules saved in the folder
        /// </summary>
        /// <param name="folderPath">Folder Path</param>
        /// <param name="taskExecuter">Task Execuater Method</param>
        public static void Start(string folderPath, TaskExecuter taskExecuter)
        {
            // Stored statically so timer_Elapsed can later save run results into this folder.
            Scheduler.folderPath = folderPath;
            schedulerTaskExecuter = taskExecuter;

            DirectoryInfo directory = new DirectoryInfo(folderPath);
            // A missing folder starts nothing and does not throw.
            if (directory.Exists)
            {
                foreach (FileInfo file in directory.GetFiles("*.sch"))
                {
                    // The id used as the key comes from the file contents, not the file name. Add
                    // throws if that id is already in timers, for example when Start runs twice.
                    Scheduler scheduler = GetSchedule(file.FullName);
                    timers.Add(scheduler.scheduleId, StartTimer(scheduler));
                }
            }
        }

        /// <summary>
        /// Expects a root element whose children are each a full "Schedule" element. It does not
        /// set folderPath, so results saved later go to whatever folder was last assigned.
        /// </summary>
        public static void StartSchedules(string allSchedulesElt, TaskExecuter taskExecuter)
        {
            schedulerTaskExecuter = taskExecuter;

            if (!string.IsNullOrEmpty(allSchedulesElt))
            {
                XElement schedulesElement = XElement.Parse(allSchedulesElt);

                if (null != schedulesElement)
                {
                    Scheduler scheduler;
                    foreach (var schedule in schedulesElement.Elements())
                    {
                        GetScheduleFromXElement(schedule, out scheduler);
                        // As in Start, a scheduleId already in timers makes Add throw.
                        timers.Add(scheduler.scheduleId, StartTimer(scheduler));
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a null scheduler. Otherwise it returns a timer whose first interval is
        /// the time until the next computed run, carrying the schedule XML for the handler.
        /// </summary>
        public static Timer StartTimer(Scheduler scheduler)
        {
            Timer myNewTimer = null;
            if (null != scheduler)
            {
                DateTime scheduledTime = default(DateTime);
                double milliSeconds = GetInterVal(scheduler, out scheduledTime);
                myNewTimer = new Timer();
                Site mySite = new Site(null, null);
                // The serialized schedule is kept on the timer so timer_Elapsed can rebuild the
                // Scheduler from the sender alone, with no lookup in timers.
                string schedulerString = GetScheduleXElement(scheduler).ToString();
                mySite.Name = schedulerString;
                // +15 days. from the current date. We set the interval to the next 15 days from now. 
                //   That would be Max Positive Integer = 2147483647 from 'Int32.MaxValue'
                if (milliSeconds >= Int32.MaxValue)
                {
                    // Timer.Interval cannot exceed Int32.MaxValue milliseconds, about 24.8 days.
                    // Any longer wait becomes 1,296,000,000 ms, and the handler recomputes when it
                    // fires.
                    milliSeconds = new TimeSpan(15, 0, 0, 0).TotalMilliseconds;
                }

                // Start Timer for the Scheduler
                myNewTimer.Site = mySite;
                myNewTimer.Site.Name = schedulerString;
                // A zero or negative interval leaves the timer disabled, for example a Once
                // schedule whose time has passed or that already ran. The handler is still
                // attached.
                if (milliSeconds > 0)
                {
                    myNewTimer.Interval = milliSeconds;
                    myNewTimer.Enabled = true;
                }

                myNewTimer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            }

            return myNewTimer;
        }

        /// <summary>
        /// Timers keep firing after each Elapsed because AutoReset defaults to true. This handler
        /// resets Interval to the next computed wait and runs the task when the computed run date
        /// is today.
        /// </summary>
        private static void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Timer timer = (Timer)sender;
            // Rebuilds the Scheduler from the XML stored on the timer when it was created.
            XElement schedulerElement = XElement.Parse(timer.Site.Name);
            Scheduler scheduler = null;
            GetScheduleFromXElement(schedulerElement, out scheduler);

            DateTime onceTime;
            // onceTime receives the scheduled time of the chosen next run, which decides below
            // whether the task runs now.
            double milliSeconds = GetInterVal(scheduler, out onceTime);

            // +15 days. from the current date. We set the interval to the next 15 days from now. 
            //   That would be Max Positive Integer = 2147483647 from 'Int32.MaxValue'
            if (milliSeconds >= Int32.MaxValue)
            {
                milliSeconds = new TimeSpan(15, 0, 0, 0).TotalMilliseconds;
            }

            // A Once schedule with nothing left to wait for has its timer disposed.
            if (0 == milliSeconds && scheduler.scheduleType == ScheduleType.Once)
            {
                timer.Enabled = false;
                timer.Dispose();
                timer.Close();
            }
            else if (0 != milliSeconds)
            {
                timer.Interval = milliSeconds;
            }

            // The task runs when the selected run falls on today. Daily example: with a 09:00 slot
            // the timer fires just after 09:00, GetDailyInterval returns about 24 hours but keeps
            // today's 09:00 as the scheduled time, so the task runs.
            if (DateTime.Today.Date == onceTime.Date)
            {
                // calls a delegate to execute the scheduled task
                scheduler.status = schedulerTaskExecuter(schedulerElement);
                // Persisting lastRun lets later interval calculations measure from this run.
                scheduler.lastRun = DateTime.Now;
                schedulerElement = GetScheduleXElement(scheduler);
                Site site = new Site(null, null);
                site.Name = schedulerElement.ToString();
                // The file path comes from the static folderPath and is checked again by
                // GetFilePath.
                schedulerElement.Save(GetFilePath(folderPath, scheduler.scheduleId));
            }
        }

        /// <summary>
        /// Reads a .sch file into a Scheduler and fills nextRun with the computed scheduled time.
        /// The interval itself is discarded.
        /// </summary>
        public static Scheduler GetSchedule(string filePath)
        {
            Scheduler scheduler = null;
            // Loads the .sch file saved on Disk from the Path and converts the XML into a class of type Scheduler
            if (File.Exists(filePath))
            {
                XElement xElement = XElement.Load(filePath);
                if (null != xElement)
                {
                    GetScheduleFromXElement(xElement, out scheduler);
                }
            }

            DateTime date;
            GetInterVal(scheduler, out date);
            scheduler.nextRun = date;
            return scheduler;
        }

        /// <summary>
        /// Null or empty input returns null. Otherwise it parses the XML and fills nextRun the same
        /// way as GetSchedule.
        /// </summary>
        public static Scheduler GetClassFromXmlString(string xmlString)
        {
            Tracer.LogEntrace();
            Scheduler scheduler = null;

            // Converts the XML string into a class of type Scheduler
            if (!string.IsNullOrEmpty(xmlString))
            {
                XElement xElement = XElement.Parse(xmlString);
                GetScheduleFromXElement(xElement, out scheduler);
                DateTime nextRunDateTime = DateTime.MinValue;
                GetInterVal(scheduler, out nextRunDateTime);
                scheduler.nextRun = nextRunDateTime;
            }

            Tracer.LogExit();
            return scheduler;
        }

        /// <summary>
        /// Expects a root with "OnlySchedule" and "Task" children. Any exception is swallowed.
        /// Because the inner call assigns the same out variable first, a failure while reading
        /// attributes leaves the caller with that partly filled Scheduler and no taskElement.
        /// </summary>
        public static void GetScheduleFromXElement(XElement xElement, out Scheduler scheduler)
        {
            scheduler = new Scheduler();

            try
            {
                XElement schedulXelement = xElement.Element("OnlySchedule");
                GetScheduleFromScheduleXElement(schedulXelement, out scheduler);
                scheduler.taskElement = xElement.Element("Task");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads attributes by name, so attribute order in the XML does not matter. A missing
        /// required attribute throws NullReferenceException, and a missing or unparsable lastRun
        /// becomes DateTime.MinValue, meaning never run.
        /// </summary>
        public static void GetScheduleFromScheduleXElement(XElement xElement, out Scheduler scheduler)
        {
            scheduler = new Scheduler();
            scheduler.scheduleType = (ScheduleType)Enum.Parse(typeof(ScheduleType), xElement.Attribute("scheduleType").Value);
            try
            {
                scheduler.lastRun = DateTime.Parse(xElement.Attribute("lastRun").Value, CultureInfo.InvariantCulture);
            }
            catch
            {
                scheduler.lastRun = DateTime.MinValue;
            }

            scheduler.startingDate = DateTime.Parse(xElement.Attribute("StartingDateTime").Value, CultureInfo.InvariantCulture);

            // "09:30" becomes ["09", "30"], the shape every interval method casts startingTime to.
            scheduler.startingTime = xElement.Attribute("startingTime").Value.Split(new[] { ':' }).ToList();
            scheduler.scheduleId = xElement.Attribute("scheduleId").Value;
            scheduler.scheduleName = xElement.Attribute("scheduleName").Value;
            scheduler.status = xElement.Attribute("status").Value;
            switch (scheduler.scheduleType)
            {
                case ScheduleType.Daily:
                    scheduler.scheduleForEveryNdays = int.Parse(xElement.Attribute("daysInterval").Value);
                    break;
                case ScheduleType.Monthly:
                    scheduler.monthlyType = (MonthlyType)
                        Enum.Parse(typeof(MonthlyType), xElement.Attribute("monthlyType").Value);
                    scheduler.months = GetMonths(xElement.Attribute("Months").Value);
                    if (scheduler.monthlyType == MonthlyType.Date)
                    {
                        scheduler.scheduleForEveryDateOfMonth = int.Parse(
                            xElement.Attribute("dateofMonth").Value);
                    }
                    else
                    {
                        scheduler.scheduleForEveryNthWeekOfMonth = int.Parse(
                            xElement.Attribute("nthWeek").Value);
                        scheduler.dayofWeek = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), xElement.Attribute("dayofWeek").Value);
                    }

                    break;
                case ScheduleType.Once:
                    scheduler.once = DateTime.Parse(xElement.Attribute("date").Value, CultureInfo.InvariantCulture);

                    break;
                case ScheduleType.Weekly:
                    scheduler.scheduleForEveryNweeks = int.Parse(xElement.Attribute("numberofWeeks").Value);
                    scheduler.days = GetDays(xElement.Attribute("days").Value);

                    break;
            }
        }

        /// <summary>
        /// Dispatches on scheduleType. A type matched by no case returns 0 and a default
        /// scheduledTime.
        /// </summary>
        private static double GetInterVal(Scheduler scheduler, out DateTime scheduledTime)
        {
            double milliSeconds = 0.0;
            scheduledTime = default(DateTime);
            switch (scheduler.scheduleType)
            {
                case ScheduleType.Once:
                    milliSeconds = GetOnceInterval(scheduler, out scheduledTime);
                    break;
                case ScheduleType.Daily:
                    milliSeconds = GetDailyInterval(scheduler, out scheduledTime);
                    break;
                case ScheduleType.Weekly:
                    milliSeconds = GetWeeklyInterval(scheduler, out scheduledTime);
                    break;
                case ScheduleType.Monthly:
                    milliSeconds = GetMonthlyInterval(scheduler, out scheduledTime);
                    break;
            }

            return milliSeconds;
        }

        /// <summary>
        /// Assigns the static folderPath as a side effect. It only reads files and starts no
        /// timers.
        /// </summary>
        public static List<Scheduler> LoadAllSchedules(string folderFilePath)
        {
            folderPath = folderFilePath;

            List<Scheduler> allSchedulers = new List<Scheduler>();

            // Loads the .sch file saved on Disk from the Path and converts the XML into a class of type Scheduler
            if (Directory.Exists(folderPath))
            {
                DirectoryInfo directory = new DirectoryInfo(folderFilePath);
                foreach (FileInfo file in directory.GetFiles("*.sch"))
                {
                    allSchedulers.Add(GetSchedule(file.FullName));
                }
            }

            return allSchedulers;
        }

        /// <summary>
        /// Returns each file's XML text without building Scheduler objects. It also assigns the
        /// static folderPath.
        /// </summary>
        public static List<string> LoadAllSchedulesAsString(string folderFilePath)
        {
            folderPath = folderFilePath;

            List<string> allSchedulers = new List<string>();

            // Loads the .sch files saved on Disk from the Path as XML strings
            if (Directory.Exists(folderPath))
            {
                DirectoryInfo directory = new DirectoryInfo(folderFilePath);
                foreach (FileInfo file in directory.GetFiles("*.sch"))
                {
                    allSchedulers.Add(XElement.Load(file.FullName).ToString());
                }
            }

            Tracer.LogExit(allSchedulers.Count);
            return allSchedulers;
        }

        #endregion

        #region Private function
        /// <summary>
        /// This method gets the interval between the Current Time and Starting Time in milliseconds
        /// </summary>
        /// <param name="scheduler">Scheduler Object</param>
        /// <returns>Returns number of milliseconds between Current Time and Starting Time</returns>
        private static double GetWeeklyInterval(Scheduler scheduler, out DateTime scheduledTime)
        {
            scheduledTime = default(DateTime);
            double milliSeconds = 0;
            DateTime startDate = default(DateTime);
            Dictionary<double, DateTime> dictionaryForTimes = new Dictionary<double, DateTime>();

            // For each selected weekday it builds a candidate run, keyed by milliseconds until
            // that run, then picks the smallest key.
            List<string> schedulerTime = (List<string>)scheduler.startingTime;
            foreach (DayOfWeek day in scheduler.days)
            {
                scheduledTime = DateTime.Today.AddHours(int.Parse(schedulerTime[0])).AddMinutes(int.Parse(schedulerTime[1]));

                int count;
                if (startDate == DateTime.MinValue)
                {
                    // count is the offset from today to that weekday within the current
                    // Sunday-based week. With today Wednesday (3) and Monday (1), count is -2,
                    // which gives this week's Monday, already past.
                    count = (int)day - (int)DateTime.Now.DayOfWeek;
                    scheduledTime = scheduledTime.AddDays(count);
                }
                else
                {
                    count = (int)startDate.DayOfWeek - (int)day;
                    scheduledTime = startDate.AddDays((scheduler.scheduleForEveryNweeks * 7) - count);
                }

                // A past slot is moved forward by the weekly repeat when it matches lastRun's date
                // or the schedule never ran. Monday above becomes next Monday when the repeat is
                // 1.
                if (DateTime.Now.Date > scheduledTime.Date)
                {
                    if (scheduledTime.Date == scheduler.lastRun.Date || scheduler.lastRun == DateTime.MinValue)
                    {
                        scheduledTime = scheduledTime.AddDays(7 * scheduler.scheduleForEveryNweeks);
                    }
                }

                milliSeconds = (scheduledTime - DateTime.Now).TotalMilliseconds;
                if (milliSeconds <= 0)
                {
                    // Today's slot has passed but it did not run today, or the schedule was not
                    // created today. The method returns a 12-hour wait while scheduledTime still
                    // names today, which lets timer_Elapsed run the task now.
                    if (scheduledTime.Date == DateTime.Today.Date &&
                        (scheduler.lastRun.Date != DateTime.Today.Date ||
                        scheduler.startingDate.Date != DateTime.Today.Date))
                    {
                        milliSeconds = new TimeSpan(0, 12, 0, 0).TotalMilliseconds;
                    }
                    else
                    {
                        // Otherwise the slot moves a full repeat ahead and the wait is measured to
                        // it.
                        scheduledTime = scheduledTime.AddDays(7 * scheduler.scheduleForEveryNweeks);
                        milliSeconds = (scheduledTime - DateTime.Now).TotalMilliseconds;
                    }
                }

                // Keys are millisecond waits, so two candidates with an identical wait would
                // collide on Add.
                dictionaryForTimes.Add(milliSeconds, scheduledTime);
                milliSeconds = 0;
            }

            // Chooses the nearest candidate and discards negative waits, taking the next smallest
            // key each time.
            milliSeconds = dictionaryForTimes.Keys.Min();
            scheduledTime = dictionaryForTimes[milliSeconds];
            while (0 > milliSeconds)
            {
                dictionaryForTimes.Remove(milliSeconds);
                if (dictionaryForTimes.Count > 0)
                {
                    milliSeconds = dictionaryForTimes.Keys.Min();
                }
            }

            // If the earliest candidate lies on a past day, scheduledTime is taken from the entry
            // for the chosen wait instead.
            if (scheduledTime.Date < DateTime.Now.Date)
            {
                scheduledTime = dictionaryForTimes[milliSeconds];
            }

            return milliSeconds;
        }

        /// <summary>
        /// For each selected month it builds a candidate run day in that month at startingTime,
        /// keyed by milliseconds until it, and then picks the smallest non-negative wait.
        /// </summary>
        private static double GetMonthlyInterval(Scheduler scheduler, out DateTime scheduledTime)
        {
            scheduledTime = default(DateTime);
            int dateToSend = 0;
            double milliSeconds = 0;
            Dictionary<double, DateTime> dictionaryForTimes = new Dictionary<double, DateTime>();

            List<string> schedulerTime = (List<string>)scheduler.startingTime;
            int minutes = int.Parse(schedulerTime[1]);
            foreach (Months month in scheduler.months)
            {
                // Implicitly Convert the month days in the Past. Ex:- If Current date is 25, the we convert all dates to index date, ex:- Jan 25 to Jan 1 to schedule to next year.
                DateTime dateTime = DateTime.Today;
                // Goes back to the first day of the current month, so every candidate starts from
                // day 1 before the target day is added.
                DateTime pastDate = dateTime.AddDays(-((DateTime.Today.Day) - 1));
                scheduledTime = pastDate.AddHours(int.Parse(schedulerTime[0])).AddMinutes(int.Parse(schedulerTime[1]));

                int monthsToAdd;
                if (scheduler.lastRun == DateTime.MinValue)
                {
                    // Never run: today's month is shifted to the target month in the current year.
                    // With today in May and the target March, monthsToAdd is 3 - 5 = -2, giving
                    // March 1.
                    monthsToAdd = MonthIndices[month] - DateTime.Today.Month;
                    scheduledTime = scheduledTime.AddMonths(monthsToAdd);
                }
                else
                {
                    monthsToAdd = MonthIndices[month] - scheduler.lastRun.Month;
                    // After a run, the candidate starts from lastRun moved to the target month,
                    // keeping lastRun's day and time of day rather than day 1 and startingTime.
                    scheduledTime = scheduler.lastRun.AddMonths(monthsToAdd);
                }

                if (scheduler.monthlyType == MonthlyType.Day)
                {
                    dateToSend = GetDateToSend(scheduledTime.Year, scheduledTime.Month, scheduler.scheduleForEveryNthWeekOfMonth, scheduler.dayofWeek);
                }
                else
                {
                    dateToSend = scheduler.scheduleForEveryDateOfMonth;
                }

                // The target day is added only to a candidate still on day 1, which is the
                // never-run path. Candidates taken from lastRun keep lastRun's day.
                if (scheduledTime.Day == 1)
                {
                    scheduledTime = scheduledTime.AddDays(dateToSend - 1);
                }

                // Compares the target day with the length of the month the candidate now falls in.
                // Candidates that fail are left out of the dictionary.
                if (dateToSend <= DateTime.DaysInMonth(scheduledTime.Year, scheduledTime.Month))
                {
                    if (DateTime.Now.Date > scheduledTime.Date)
                    {
                        // A past candidate moves to next year when it is at or before lastRun or
                        // the schedule never ran.
                        if (scheduledTime <= scheduler.lastRun || scheduler.lastRun == DateTime.MinValue)
                        {
                            scheduledTime = scheduledTime.AddYears(1);
                        }
                    }

                    milliSeconds = (scheduledTime - DateTime.Now).TotalMilliseconds;
                    if (milliSeconds <= 0)
                    {
                        if (scheduledTime.Date == DateTime.Today.Date &&
                            (scheduler.lastRun.Date != DateTime.Today.Date ||
                            scheduler.startingDate.Date != DateTime.Today.Date))
                        {
                            // Same-day case as in weekly: today's slot has passed without running
                            // today, so the method returns a one-day wait while scheduledTime
                            // stays today.
                            milliSeconds = new TimeSpan(1, 0, 0, 0).TotalMilliseconds;
                        }
                        else
                        {
                            scheduledTime = scheduledTime.AddYears(1);
                            milliSeconds = (scheduledTime - DateTime.Now).TotalMilliseconds;
                        }
                    }

                    dictionaryForTimes.Add(milliSeconds, scheduledTime);
                    milliSeconds = 0;
                }
            }

            // Chooses the nearest candidate and removes negative waits, taking the next smallest
            // key each time.
            milliSeconds = dictionaryForTimes.Keys.Min();
            scheduledTime = dictionaryForTimes[milliSeconds];
            while (0 > milliSeconds)
            {
                dictionaryForTimes.Remove(milliSeconds);
                milliSeconds = dictionaryForTimes.Keys.Min();
            }

            if (scheduledTime.Date < DateTime.Now.Date)
            {
                scheduledTime = dictionaryForTimes[milliSeconds];
            }

            return milliSeconds;
        }

        /// <summary>
        /// Returns the day number of the nth given weekday in the month. If the month has fewer
        /// than nth such days, or nth is zero or negative, it returns the last one. For a month
        /// that starts on a Friday, nth 2 and Monday give 11.
        /// </summary>
        private static int GetDateToSend(int year, int month, int nth, DayOfWeek day)
        {
            int date = 0;
            int count = 0;
            for (int i = 1; i <= DateTime.DaysInMonth(year, month); i++)
            {
                DateTime tmpDate = new DateTime(year, month, i);
                if (tmpDate.DayOfWeek == day)
                {
                    count++;
                    date = i;
                    if (count == nth)
                    {
                        break;
                    }
                }
            }

            return date;
        }

        /// <summary>
        /// Returns 0 once the schedule has a lastRun or its time has passed. Otherwise it returns
        /// the milliseconds until the once date plus the startingTime hours and minutes.
        /// </summary>
        private static double GetOnceInterval(Scheduler scheduler, out DateTime scheduledTime)
        {
            double milliSeconds = 0.0;

            List<string> schedulerTime = (List<string>)scheduler.startingTime;
            scheduledTime = scheduler.once.AddHours(int.Parse(schedulerTime[0])).AddMinutes(
                int.Parse(schedulerTime[1]));
            if (scheduler.lastRun == DateTime.MinValue)
            {
                if (DateTime.Now > scheduledTime)
                {
                    milliSeconds = 0.0;
                }
                else
                {
                    milliSeconds = (scheduledTime - DateTime.Now).TotalMilliseconds;
                }
            }
            else
            {
                milliSeconds = 0.0;
            }

            return milliSeconds;
        }

        /// <summary>
        /// Never run: the slot is today at startingTime. After a run it is lastRun plus the day
        /// interval, keeping lastRun's time of day.
        /// </summary>
        private static double GetDailyInterval(Scheduler scheduler, out DateTime scheduledTime)
        {
            double milliSeconds = 0;

            List<string> schedulerTime = (List<string>)scheduler.startingTime;
            scheduledTime = DateTime.Today.AddHours(int.Parse(schedulerTime[0])).AddMinutes(int.Parse(schedulerTime[1]));
            if (scheduler.lastRun != DateTime.MinValue)
            {
                scheduledTime = scheduler.lastRun.AddDays(scheduler.scheduleForEveryNdays);
            }

            // A slot on an earlier day is moved forward by one interval when it matches lastRun's
            // date or the schedule never ran.
            if (DateTime.Now.Date > scheduledTime.Date)
            {
                if (scheduledTime.Date == scheduler.lastRun.Date || scheduler.lastRun == DateTime.MinValue)
                {
                    scheduledTime = scheduledTime.AddDays(scheduler.scheduleForEveryNdays);
                }
            }

            milliSeconds = (scheduledTime - DateTime.Now).TotalMilliseconds;
            // When the slot is now or past, the wait is measured to the following slot.
            // scheduledTime moves only if the slot is on an earlier day, so a slot earlier today
            // is still reported as today and timer_Elapsed runs it.
            if (0 >= milliSeconds)
            {
                DateTime nextRunTime = scheduledTime.AddDays(scheduler.scheduleForEveryNdays);
                milliSeconds = (nextRunTime - DateTime.Now).TotalMilliseconds;
                if (scheduledTime.Date < DateTime.Now.Date)
                {
                    scheduledTime = nextRunTime;
                }
            }

            return milliSeconds;
        }

        /// <summary>
        /// Uses the static folderPath, so a folder must have been assigned first. The timer is
        /// stopped and removed only when the schedule file exists.
        /// </summary>
        public static void RemoveSchedule(string scheduleId)
        {
            Tracer.LogEntrace(scheduleId);
            string filepath = GetFilePath(folderPath, scheduleId);
            if (File.Exists(filepath))
            {
                File.Delete(filepath);
                if (timers.ContainsKey(scheduleId))
                {
                    // The timer is disabled and disposed before its entry is removed, so it cannot
                    // fire for a schedule whose file is gone.
                    timers[scheduleId].Enabled = false;
                    timers[scheduleId].Close();
                    timers[scheduleId].Dispose();
                    timers.Remove(scheduleId);
                }
                
                Tracer.Log("File Deleted");
            }

            Tracer.LogExit();
        }

        #endregion
    }
}
