namespace ADCleanerLibrary
{
    /// <summary>
    /// The kinds of directory object that a scope, a licence or a report is made of. Saved by name
    /// and read back with Enum.Parse: OU and OrganizationalUnit, User and user, are one value each.
    /// </summary>
    public enum ObjectType
    {
        Domain,
        Container,
        OU,
        OrganizationalUnit = OU,
        Group,
        User,
        user = User,
        Computer,
        Root
    }
}
