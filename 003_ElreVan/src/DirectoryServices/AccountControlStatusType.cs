namespace ElreVan.DirectoryServices
{
    /// <summary>
    /// The userAccountControl statuses that DirectoryEntryUtility.GetAccountControlStatus tests.
    /// AccountEnabled and DontExpirePassword are the same values as Enabled and PasswordNeverExpires.
    /// </summary>
    public enum AccountControlStatusType
    {
        Enabled,
        AccountEnabled = Enabled,
        SmartcardLogonRequired,
        DelegationPermitted,
        PasswordNotRequired,
        PasswordNeverExpires,
        DontExpirePassword = PasswordNeverExpires,
        AllowReversiblePasswordEncryption,
        TrustedForDelegation,
        PasswordCanNotChange
    }
}
