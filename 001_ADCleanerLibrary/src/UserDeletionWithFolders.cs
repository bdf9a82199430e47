/*
 * Deletes one Active Directory user object after optionally deleting the folders its attributes
 * point to: roaming profile, home folder, Terminal Services profile and Terminal Services home
 * folder. The constructor captures the user's name and distinguished name, DeleteUserAndFolders
 * runs the requested folder deletions and then removes the directory entry, and
 * GetDeletedUserDetail should be read afterwards to collect the outcome. Folder errors pile up in
 * a per-instance list, while the user-deletion error is a single string. UNC paths are turned into
 * drive-letter share paths on the hosting server by asking that server over WMI where the share
 * lives, and the answers are cached in a static list shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using ElreVan.Utilities;
using TSUSEREXLib;

namespace ADCleanerLibrary
{
  public class UserDeletionWithFolders
  {
    private const string profilePath_Attribute = "profilepath";
    private const string homeDirectory_Attribute = "homedirectory";
    private const string fullName_Attribute = "name";
    private const string dn_Attribute = "distinguishedname";
    private const string domainAdminName = "Domain Admins";

    /// <summary>
    /// The user entry being removed; every folder path is read from its attributes, so the folders
    /// must be handled before DeleteTree removes the entry.
    /// </summary>
    private DirectoryEntry userDirectoryEntry;

    /// <summary>
    /// Stays empty on success; only the message of the last failed deletion attempt is kept.
    /// </summary>
    private string userDeletionResult = string.Empty;

    private DeletedUsersDetail deletedUserDetail;

    /// <summary>
    /// Filled through the lazy property below, one message per failed folder step.
    /// </summary>
    private List<string> folderDeletionResult;
    private List<string> FolderDeletionResult
    {
      get
      {
        if (folderDeletionResult == null)
          folderDeletionResult = new List<string>();
        return folderDeletionResult;
      }
    }

    /// <summary>
    /// Static cache of share lookups, shared by all instances for the life of the process, so each
    /// server and share pair is normally queried over WMI once.
    /// </summary>
    private static List<FolderPathDetails> storedFolderPathDetails;
    private static List<FolderPathDetails> StoredFolderPathDetails
    {
      get
      {
        if (storedFolderPathDetails == null)
          storedFolderPathDetails = new List<FolderPathDetails>();
        return storedFolderPathDetails;
      }
    }

    /// <summary>
    /// Each flag is set only when the matching argument is true and stays null otherwise, so a step
    /// runs only when it was requested.
    /// </summary>
    private bool? deleteProfile = null;
    private bool? deleteHomeFolder = null;
    private bool? deleteterminalProfile = null;
    private bool? deleteterminalHomedirectory = null;

    public UserDeletionWithFolders(DirectoryEntry userDirectoryEntry, bool deleteProfile, bool deleteHomeFolder, bool deleteterminalProfile, bool deleteterminalHomeFolder)
    {
      Tracer.LogEntrace(userDirectoryEntry.Path, deleteProfile, deleteHomeFolder, deleteterminalProfile, deleteterminalHomeFolder);

	    this.userDirectoryEntry = userDirectoryEntry;
	    if (deleteProfile)
		    this.deleteProfile = deleteProfile;
	    if (deleteHomeFolder)
		    this.deleteHomeFolder = deleteHomeFolder;
	    if (deleteterminalProfile)
		    this.deleteterminalProfile = deleteterminalProfile;
	    if (deleteterminalHomeFolder)
		    deleteterminalHomedirectory = deleteterminalHomeFolder;

	    deletedUserDetail = new DeletedUsersDetail();
	    // Both the name and distinguishedName attributes must have values, since their Value is
	    // converted without a null check.
	    deletedUserDetail.UserName = this.userDirectoryEntry.Properties[fullName_Attribute].Value.ToString();
	    deletedUserDetail.DistinguishedName = this.userDirectoryEntry.Properties[dn_Attribute].Value.ToString();

      Tracer.LogExit();
    }

    public void DeleteUserAndFolders()
    {
      Tracer.LogEntrace();

      // All folder steps run before the user is deleted, so folders can be gone even when the
      // account deletion later fails.
      if (deleteProfile.HasValue && deleteProfile.Value)
        DeleteRoamingProfile();
      if (deleteHomeFolder.HasValue && deleteHomeFolder.Value)
        DeleteHomeFolder();
      if (deleteterminalProfile.HasValue && deleteterminalProfile.Value)
        DeleteTerminalProfile();
      if (deleteterminalHomedirectory.HasValue && deleteterminalHomedirectory.Value)
        DeleteTerminalHomeFolder();

      DeleteUser();

      Tracer.LogExit();
    }

    private void DeleteUser()
    {
      try
      {
        // On an access-denied failure, a Delete and DeleteTree allow rule for Domain Admins is
        // committed to the object and the deletion is retried once; any other failure, or a
        // failure on the retry, is recorded as the user result.
        userDirectoryEntry.DeleteTree();
      }
      catch (UnauthorizedAccessException)
      {
        try
        {
          ApplyDeletePermissionToDA(userDirectoryEntry);
          userDirectoryEntry.DeleteTree();
        }
        catch (Exception ex)
        {
          userDeletionResult = ex.Message;
        }
      }
      catch (Exception ex)
      {
        userDeletionResult = ex.Message;
      }
    }

    public DeletedUsersDetail GetDeletedUserDetail
    {
      get
      {
        Tracer.LogEntrace();

        // With no recorded errors the result reads "Success", even when no folder deletion was
        // requested. Several errors are joined with commas.
        if (FolderDeletionResult.Count.Equals(0))
          deletedUserDetail.FolderDeletionResult = "Success";
        else
          deletedUserDetail.FolderDeletionResult = string.Join(",",FolderDeletionResult.ToArray());

        if (string.IsNullOrEmpty(userDeletionResult))
          deletedUserDetail.UserDeletionResult = "Success";
        else
          deletedUserDetail.UserDeletionResult = userDeletionResult;

        Tracer.LogExit();
        return deletedUserDetail;
      }
    }

    /// <summary>
    /// Adds an allow rule to the entry's existing security descriptor and writes it back with
    /// CommitChanges, so the rule is stored in the directory before the retry.
    /// </summary>
    private void ApplyDeletePermissionToDA(DirectoryEntry userEntry)
    {
      Tracer.LogEntrace(userEntry.Path);

      ActiveDirectorySecurity adSecutity = userEntry.ObjectSecurity;
      IdentityReference daIdentity = new NTAccount(domainAdminName);
      ActiveDirectoryAccessRule rule = new ActiveDirectoryAccessRule(daIdentity, ActiveDirectoryRights.Delete | ActiveDirectoryRights.DeleteTree, AccessControlType.Allow);
      adSecutity.AddAccessRule(rule);
      userEntry.ObjectSecurity = adSecutity;
      userEntry.CommitChanges();

      Tracer.LogExit();
    }

    private void DeleteHomeFolder()
    {
      Tracer.LogEntrace();

      try { 
	        var homedirectory = string.Empty;
	        try {
		    // A missing or unreadable attribute is swallowed and leaves the path empty, so the
		    // step is skipped without recording an error.
		    homedirectory = userDirectoryEntry.Properties[homeDirectory_Attribute].Value.ToString();
	        }
	        catch { }
	        Tracer.Log("userinformation homedirectory-->{0}", homedirectory);

	        if (!string.IsNullOrEmpty(homedirectory)) {
	              // An unresolvable UNC path comes back empty, and Directory.Exists on an empty
	              // string is false, so nothing is deleted.
	              var homedirectoryResolved = ResolveNetworkPath(homedirectory);
	              if (Directory.Exists(homedirectoryResolved))
	                    Directory.Delete(homedirectoryResolved, true);
	        }
      }
      catch (Exception ex)
      {
        Tracer.LogException(ex);
        FolderDeletionResult.Add("Home Folder deletion error-->" + ex.Message);
      }
      Tracer.LogExit();
    }

    private void DeleteTerminalProfile()
    {
      Tracer.LogEntrace();

      try
      {
        string terminalserviceprofilepath = string.Empty;
        try
        {
            // Terminal Services settings are read through the native ADSI object cast to
            // IADsTSUserEx; if the cast or the read fails, the step is treated as having no path.
            var objUserEx = (IADsTSUserEx)userDirectoryEntry.NativeObject;
            terminalserviceprofilepath = objUserEx.TerminalServicesProfilePath;
        }
        catch { }

	    Tracer.Log("user terminal services profile path -->{0}", terminalserviceprofilepath);
	    if (!string.IsNullOrEmpty(terminalserviceprofilepath))
	        DeleteProfile(ResolveNetworkPath(terminalserviceprofilepath));
      }
      catch (Exception ex)
      {
        Tracer.LogException(ex);
        FolderDeletionResult.Add("Terminal Profile deletion error-->" + ex.Message);
      }
      Tracer.LogExit();
    }

    private void DeleteTerminalHomeFolder()
    {
      Tracer.LogEntrace();

      try
      {
        string terminalserviceshomedirectory = string.Empty;
        try
        {
            var objUserEx = (IADsTSUserEx)userDirectoryEntry.NativeObject;
            terminalserviceshomedirectory = objUserEx.TerminalServicesHomeDirectory;
        }
        catch { }

	    Tracer.Log("user terminal services home directory -->{0}", terminalserviceshomedirectory);
	    if (!string.IsNullOrEmpty(terminalserviceshomedirectory)) {
	        var homedirectoryResolved = ResolveNetworkPath(terminalserviceshomedirectory);
	        if (Directory.Exists(homedirectoryResolved))
	            Directory.Delete(homedirectoryResolved, true);
	    }
      }
      catch (Exception ex)
      {
        Tracer.LogException(ex);
        FolderDeletionResult.Add("Terminal Home Folder deletion error-->" + ex.Message);
      }
      Tracer.LogExit();
    }

    private void DeleteRoamingProfile()
    {
      Tracer.LogEntrace();

      try
      {
        string profilepath = string.Empty;
        try
        {
          profilepath = userDirectoryEntry.Properties[profilePath_Attribute].Value.ToString();
        }
        catch { }

        Tracer.Log("user profile path -->{0}", profilepath);
        if (!string.IsNullOrEmpty(profilepath))
          DeleteProfile(ResolveNetworkPath(profilepath));
      }
      catch (Exception ex)
      {
        Tracer.LogException(ex);
        FolderDeletionResult.Add("Roaming Profile deletion error-->" + ex.Message);
      }
      Tracer.LogExit();
    }

    /// <summary>
    /// Only paths starting with two backslashes are resolved through the share lookup; local or
    /// drive paths are returned unchanged.
    /// </summary>
    private string ResolveNetworkPath(string path)
    {
      Tracer.LogEntrace(path);

      string nPath = string.Empty;
      if (path.StartsWith(@"\\"))
        nPath = GetResolvedPath(path);
      else
        nPath = path;

      Tracer.LogExit(path);
      return nPath;
    }

    private void DeleteProfile(string folderPath)
    {
      Tracer.LogEntrace(folderPath);

      if (!string.IsNullOrEmpty(folderPath))
      {
        if (Directory.Exists(folderPath))
        {
          // GrantAdministratorsAccess runs before each recursive delete, for the base folder and
          // again for its ".v2" sibling.
          ProfileFolderOwnership.GrantAdministratorsAccess(new DirectoryInfo(folderPath));
          Directory.Delete(folderPath, true);
        }
        // The ".v2" folder is checked on its own, so it is removed even when the base folder does
        // not exist.
        if (Directory.Exists(folderPath + ".v2"))
        {
          ProfileFolderOwnership.GrantAdministratorsAccess(new DirectoryInfo(folderPath + ".v2"));
          Directory.Delete(folderPath + ".v2", true);
        }
      }

      Tracer.LogExit();
    }

    /// <summary>
    /// Builds the path from a cached share location and returns empty on a cache miss, so the
    /// caller falls back to a WMI query.
    /// </summary>
    private string GetSharePathIfStored(string[] uncParts)
    {
      Tracer.LogEntrace(uncParts.Length);

      string resolvedPath = string.Empty;
      var storedPath = GetStoredFullPath(uncParts[0], uncParts[1]);
      if (!string.IsNullOrEmpty(storedPath))
      {
        for (int i = 2; i < uncParts.Length; i++)
          storedPath = storedPath.EndsWith("\\") ? storedPath + uncParts[i] : storedPath + "\\" + uncParts[i];
        resolvedPath = @"\\" + uncParts[0] + "\\" + storedPath.Replace(':', '$');
      }

      Tracer.LogExit(resolvedPath);
      return resolvedPath;
    }

    private string GetResolvedPath(string uncPath)
    {
      Tracer.LogEntrace(uncPath);

      string resolvedPath = string.Empty;
      // Example: "\\srv\profiles\jdoe" becomes "srv\profiles\jdoe" and splits into srv, profiles,
      // jdoe; with share path "D:\Profiles" the result is "\\srv\D$\Profiles\jdoe".
      uncPath = uncPath.Replace(@"\\", "");
      var uncParts = uncPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
      // A path with only a server and share (two parts) is not resolved and returns empty, so the
      // share root itself is never deleted.
      if (uncParts.Length > 2)
      {
        var storedPath = GetSharePathIfStored(uncParts);
        if (string.IsNullOrEmpty(storedPath))
          resolvedPath = GetRemoteDirectoryPathAndSave(uncParts);
        else
          resolvedPath = storedPath;
      }

      Tracer.LogExit(resolvedPath);
      return resolvedPath;
    }

    private string QueryServerForSharePath(string[] uncParts)
    {
      Tracer.LogEntrace(uncParts.Length);

      string resolvedPath = string.Empty;
      ConnectionOptions option = new ConnectionOptions();
      // Null credentials make the WMI connection use the current process identity.
      option.Username = null;
      option.Password = null;
      ManagementScope scope = new ManagementScope(@"\\" + uncParts[0] + @"\root\cimv2", option);
      // Backslashes and single quotes are escaped so the share name stays one WQL string literal.
      string shareName = uncParts[1].Replace("\\", "\\\\").Replace("'", "\\'");
      // Type=0 limits the query to disk shares.
      SelectQuery query = new SelectQuery(@"SELECT * FROM Win32_Share Where Type=0 and Name='" + shareName + @"'");
      ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
      ManagementObjectCollection Shares = searcher.Get();
      // If several shares match, the last one wins; if none match, the result stays empty and
      // nothing is cached.
      foreach (ManagementObject obj in Shares)
        resolvedPath = obj["Path"].ToString();

      Tracer.LogExit(resolvedPath);
      return resolvedPath;
    }

    /// <summary>
    /// Stores the share's own local path before any subfolder is appended, so the entry can be
    /// reused for other users under the same share.
    /// </summary>
    private void StoreFolderFullPath(string sharePath, string[] uncParts)
    {
      Tracer.LogEntrace(sharePath, uncParts.Length);
      FolderPathDetails folderPathDetails = new FolderPathDetails();
      folderPathDetails.ServerName = uncParts[0];
      folderPathDetails.SharedFullPath = sharePath;
      folderPathDetails.SharedName = uncParts[1];
      StoredFolderPathDetails.Add(folderPathDetails);
      Tracer.LogExit();
    }

    private string GetStoredFullPath(string server, string sharedName)
    {
      Tracer.LogEntrace(server, sharedName);
      string fullSharedpath = string.Empty;
      // Server and share names are compared without regard to case; the first matching entry is
      // used.
      foreach (FolderPathDetails folderPathDetails in StoredFolderPathDetails)
        if (folderPathDetails.ServerName.Equals(server, StringComparison.InvariantCultureIgnoreCase) && folderPathDetails.SharedName.Equals(sharedName, StringComparison.InvariantCultureIgnoreCase))
        {
          fullSharedpath = folderPathDetails.SharedFullPath;
          break;
        }
      Tracer.LogExit(fullSharedpath);
      return fullSharedpath;
    }

    private string GetRemoteDirectoryPathAndSave(string[] uncParts)
    {
      Tracer.LogEntrace(uncParts.Length);

      string resolvedPath = string.Empty;

      var sharePath = QueryServerForSharePath(uncParts);

      if (!string.IsNullOrEmpty(sharePath))
      {
        // The lookup is cached only after a non-empty answer, so failed lookups are retried for
        // the next user.
        StoreFolderFullPath(sharePath, uncParts);

        for (int i = 2; i < uncParts.Length; i++)
          sharePath = sharePath.EndsWith("\\") ? sharePath + uncParts[i] : sharePath + "\\" + uncParts[i];
        // The drive colon becomes "$", turning a local path such as "E:\Home\jdoe" into
        // "\\srv\E$\Home\jdoe".
        resolvedPath = @"\\" + uncParts[0] + @"\" + sharePath.Replace(':', '$');
      }
      Tracer.LogExit(resolvedPath);
      return resolvedPath;
    }

    /// <summary>
    /// One cache entry maps a server and share name to the share's local path on that server.
    /// </summary>
    private class FolderPathDetails
    {
      public string ServerName { get; set; }
      public string SharedName { get; set; }
      public string SharedFullPath { get; set; }
    }
  }
}
