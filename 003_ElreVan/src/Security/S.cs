namespace ElreVan.Security
{
    /// <summary>
    /// Texts of the inactive-object filter dialog and of the disable-and-move progress dialog.
    /// </summary>
    public static class S
    {
        /// <summary>Caption of the filter dialog for users.</summary>
        public const string FilterInactiveUsers = "Filter Inactive Users";

        /// <summary>Label before the day box for users; the "days" label follows the box.</summary>
        public const string UsersNotLoggedOnMoreThanDays = "Users not logged on for last ";

        /// <summary>Explains the quick mode for users.</summary>
        public const string QuikMode = "Lookup each user on this DC to determine last logon time.";

        /// <summary>Explains the accuracy mode for users.</summary>
        public const string AccuracyMode = "Lookup each user on all domain controllers to determine the true last logon time.";

        /// <summary>Caption of the filter dialog for computers.</summary>
        public const string FilterInactiveComputers = "Filter Inactive Computers";

        /// <summary>Label before the day box for computers, which sits only a little further right than for users; the "days" label follows the box.</summary>
        public const string ComputersNotLoggedOnMoreThanDays = "Computers not logged on for ";

        /// <summary>Explains the quick mode for computers.</summary>
        public const string QuikMode2 = "Lookup each computer on this DC to determine last logon time.";

        /// <summary>Explains the accuracy mode for computers, short enough for the option panel.</summary>
        public const string AccuracyMode2 = "Lookup each computer on all DCs to determine the true last logon time.";

        /// <summary>Names the number of days in the log.</summary>
        public const string NoOfDays = "NoOfDays";

        /// <summary>Progress text before the position of the current user, e.g. "Disabling and moving user 3 of 10".</summary>
        public const string Search = "Disabling and moving user ";

        /// <summary>Progress text between the position of the current user and the count.</summary>
        public const string DisableMove = " of ";

        /// <summary>Ends the user's name before the error message.</summary>
        public const string Dot = ".";

        /// <summary>Separates the user's name from the error message.</summary>
        public const string Space = " ";

        /// <summary>Caption of the error list and of the success message.</summary>
        public const string DisableAndMove = "Disable and Move Users";

        /// <summary>Label above the list of errors.</summary>
        public const string FolloiwngErrorOccured = "The following errors occurred:";

        /// <summary>Message shown when every user was disabled and moved.</summary>
        public const string DisableMoveSuccessfullyComplitedMessage = "The selected users have been disabled and moved successfully.";
    }
}
