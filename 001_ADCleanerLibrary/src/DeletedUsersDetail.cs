/*
 * Holds one deleted user's name and distinguished name, plus text results of the user and folder
 * deletions.
 */
namespace ADCleanerLibrary
{
    public class DeletedUsersDetail
    {
        public string UserName { get; set; }

        public string UserDeletionResult { get; set; }

        public string DistinguishedName
        {
            get;
            set;
        }

        public string FolderDeletionResult { get; set; }
    }
}
