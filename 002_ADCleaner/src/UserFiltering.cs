using System;
using System.Collections.Generic;
using ElreVan.Utilities;

namespace ADCleaner
{
    /**
     * purpose: To Filter Users by Disable Users, Last Logon Date User, Days interval since Last logon, Users Account Expires
    */

    public class UserFiltering
    {
        List<UserWrapper> userWrappers;
        /// <summary>
        /// These three lists are built on first access and then reused. They reflect the wrapper
        /// list and the clock at that moment, and later changes to the list passed in are not
        /// picked up.
        /// </summary>
        List<UserWrapper> disabledUsersWrappers ;
        List<UserWrapper> notLoggedUsers ;
        List<UserWrapper> accountExpiredUsers;

        /// <summary>
        /// Defualt Constructor
        /// </summary>
        /// <param name="userWrappers">List<UserWrapper></param>
        public UserFiltering(List<UserWrapper> userWrappers)
        {
            Tracer.LogEntrace(new object[] { userWrappers.Count });
            this.userWrappers = userWrappers;
            Tracer.LogExit();
        }

        /// <summary>
        /// List of disabled Users List
        /// </summary>
        public List<UserWrapper> DisbledUsersWrappers
        {
            get
            {
                Tracer.LogEntrace();
                if (disabledUsersWrappers == null)
                {
                    disabledUsersWrappers = new List<UserWrapper>();
                    // A null Disabled value counts as not disabled.
                    foreach (UserWrapper item in userWrappers)
                        if (item.Disabled.HasValue)
                            if (item.Disabled.Value)
                                disabledUsersWrappers.Add(item);
                }

                Tracer.LogExit(new object[]{disabledUsersWrappers.Count});
                return disabledUsersWrappers;
            }


        }

        /// <summary>
        /// List of users inctive since moore than enterd  "noofDays" days, or never logged on
        /// </summary>
        /// <param name="noofDays">int</param>
        public List<UserWrapper> InactiveUsers(int noofDays)
        {
            Tracer.LogEntrace(new object[] { noofDays });
            // Not cached, since the result depends on noofDays and on the current time.
            List<UserWrapper> inactiveUsers = new List<UserWrapper>();

            foreach (UserWrapper item in userWrappers)
            {
                // The cutoff is now minus noofDays. With 30, a logon exactly 30 days ago counts as
                // inactive. A missing LastLogon always counts. Zero marks everyone whose last
                // logon is not in the future, and a negative value moves the cutoff forward.
                if ((!item.LastLogon.HasValue) || item.LastLogon.Value.CompareTo(DateTime.Now.AddDays(-(noofDays))) <= 0)
                    inactiveUsers.Add(item);
            }

            Tracer.LogExit(new object[] { inactiveUsers.Count });
            return inactiveUsers;
        }

        /// <summary>
        /// List of Users who were never logged in to the Organization
        /// </summary>
        public List<UserWrapper> NotLoggedUsers
        {
            get
            {
                Tracer.LogEntrace();
                if (notLoggedUsers == null)
                {
                    notLoggedUsers = new List<UserWrapper>();
                    foreach (UserWrapper item in userWrappers)
                        if (!item.LastLogon.HasValue)
                            notLoggedUsers.Add(item);
                }

                Tracer.LogExit(new object[] { notLoggedUsers.Count });
                return notLoggedUsers;
            }
        }

        /// <summary>
        /// Users List who have account expiry date before today
        /// </summary>
        public List<UserWrapper> AccountExpiredUsers
        {
            get
            {
                Tracer.LogEntrace();
                if (accountExpiredUsers == null)
                {
                    accountExpiredUsers = new List<UserWrapper>();
                    foreach (UserWrapper item in userWrappers)
                    {
                        string expiryDate = item.AccountExpiryDate;
                        // Any value other than "Never" (in any case) is parsed with the current
                        // culture. An unparseable string throws FormatException, and a null value
                        // throws before that.
                        if (!expiryDate.Equals("Never", StringComparison.InvariantCultureIgnoreCase))
                        {
                            DateTime expiry = DateTime.Parse(expiryDate);
                            // An expiry equal to the current moment counts as expired.
                            if (expiry <= DateTime.Now)
                                accountExpiredUsers.Add(item);
                        }
                    }
                }

                Tracer.LogExit(new object[] { accountExpiredUsers.Count });
                return accountExpiredUsers;
            }
        }
    }
}
