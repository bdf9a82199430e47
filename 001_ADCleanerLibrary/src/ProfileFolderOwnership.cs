using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using ElreVan.Utilities;

namespace ADCleanerLibrary
{
    /// <summary>
    /// Opens a profile folder tree to the Administrators group before it is deleted: a roaming
    /// profile grants only its user, so the group first takes ownership of each folder, which lets
    /// it write the folder's access rules, then gets full control inherited by the folder's files.
    /// </summary>
    public static class ProfileFolderOwnership
    {
        /// <summary>
        /// Makes the Administrators group owner of the folder and of every folder below it and
        /// grants it full control, inherited by subfolders and files. Where the platform has no
        /// Windows access rules (Mono on Linux), the folder is left as it is.
        /// </summary>
        public static void GrantAdministratorsAccess(DirectoryInfo folder)
        {
            Tracer.LogEntrace(folder.FullName);
            try
            {
                SecurityIdentifier administrators = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                GrantTree(folder, administrators);
            }
            catch (PlatformNotSupportedException ex)
            {
                Tracer.LogException(ex);
            }
            catch (NotImplementedException ex)
            {
                Tracer.LogException(ex);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Takes ownership of one folder and grants the full-control rule, then does the same for
        /// its subfolders, which can be listed only once the rule is in place. Junctions are not
        /// followed, as Directory.Delete does not follow them either.
        /// </summary>
        private static void GrantTree(DirectoryInfo folder, SecurityIdentifier administrators)
        {
            Tracer.LogEntrace(folder.FullName);
            DirectorySecurity ownership = new DirectorySecurity();
            ownership.SetOwner(administrators);
            folder.SetAccessControl(ownership);

            DirectorySecurity security = folder.GetAccessControl(AccessControlSections.Access);
            security.AddAccessRule(new FileSystemAccessRule(administrators, FileSystemRights.FullControl,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
            folder.SetAccessControl(security);

            foreach (DirectoryInfo subfolder in folder.GetDirectories())
                if ((subfolder.Attributes & FileAttributes.ReparsePoint) == 0)
                    GrantTree(subfolder, administrators);
            Tracer.LogExit();
        }
    }
}
