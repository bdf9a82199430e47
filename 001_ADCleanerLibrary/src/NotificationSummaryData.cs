/*
 * Pairs one notification address with the text result of sending to it.
 */
namespace ADCleanerLibrary
{
    public class NotificationSummaryData
    {
        public string MailID { get; set; }

        public string Result { get; set; }
    }
}
