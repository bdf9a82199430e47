namespace ADCleanerLibrary.Resource
{
    /// <summary>
    /// The fixed parts of the notification mail that a delete policy sends. The body is put
    /// together as: the policy's own mail text, one of the three licence openings (with its
    /// message between the two halves where there are two), the scope, the closing of the
    /// heading, then the HTML table of disabled users.
    /// </summary>
    public static class Resource
    {
        /// <summary>Opening used when the licence check asks for a new version.</summary>
        public static string notificationMailContent_lblMessageForTarget
        {
            get { return @" <br/><br/><center><h3>Below are the user/users in the domain "; }
        }

        /// <summary>Opening before the licence message when the licence check fails.</summary>
        public static string notificationMailContent_lblMessageForTrialTarget
        {
            get { return @" <br/><br/> "; }
        }

        /// <summary>Follows the licence message when the licence check fails.</summary>
        public static string notificationMailContent_lblMessageForTrialTarget2
        {
            get { return @" <br/><br/><center><h3>Below are the user/users in the domain "; }
        }

        /// <summary>Opening before the object-count message when the licence is valid.</summary>
        public static string notificationMailContent_lblMessageForTargetVersion
        {
            get { return @" <br/><br/>"; }
        }

        /// <summary>Follows the object-count message when the licence is valid.</summary>
        public static string notificationMailContent_lblMessageForTargetVersion2
        {
            get { return @"<br/><br/><center><h3>Below are the user/users in the domain "; }
        }

        /// <summary>Closes the heading after the scope; the user table follows.</summary>
        public static string notificationMailContent_rtbSendNotificationUserList
        {
            get { return @"<br/></h3> </center> "; }
        }
    }
}
