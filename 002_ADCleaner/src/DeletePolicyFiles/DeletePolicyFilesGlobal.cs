/*
 * Declares a list-refresh callback type and an account-plus-time value record.
 */
namespace ADCleaner.DeletePolicyFiles
{
    public delegate void RefreshDeletePolicyList();

    public struct TaskInfo
    {
        public string accountName;
        public ushort hours;
        public ushort minutes;
    }
}
