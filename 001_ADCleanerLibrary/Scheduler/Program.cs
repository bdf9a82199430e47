using System;
using System.Collections.Generic;
using ElreVan.Utilities;

namespace ADCleanerLibrary.Scheduler
{
    /// <summary>
    /// The program the daily scheduled task starts, with the policy file's path as its argument:
    /// runs every enabled delete policy and writes each run's status, run time and summary back to
    /// the policy file, as Run Now does. It shows no window.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The task's parameter string is the delete policy file (AllDeletePolicy.DeletePolicyXMLPath),
        /// unquoted: a path with blanks arrives split into several args, which are joined again.
        /// </summary>
        static void Main(string[] args)
        {
            Tracer.InitializeTracing(Constants.ScheduleLogFileLocation);
            Tracer.LogEntrace(args);
            List<DeletePolicyDetails> policies = AllDeletePolicy.GetNotificationList(string.Join(" ", args));
            foreach (DeletePolicyDetails policy in policies)
            {
                if (!policy.Enabled)
                    continue;
                try
                {
                    DeletePolicyExecuter deletePolicyExecuter = new DeletePolicyExecuter(policy);
                    deletePolicyExecuter.ExecuteDeletePolicy();
                    policy.Status = deletePolicyExecuter.Status;
                    Tracer.Log(policy.Status);
                    policy.LastRunTime = DateTime.Now.ToString();
                    policy.SummaryData = deletePolicyExecuter.GetSummary;
                }
                catch (Exception ex)
                {
                    // As in Run Now, a failed run is only logged; its policy keeps its last run's
                    // status, time and summary.
                    Tracer.LogException(ex);
                }
            }
            // Every policy goes back in its place, so the file keeps its order.
            AllDeletePolicy.SaveNewNotification(policies);
            Tracer.LogExit();
        }
    }
}
