namespace ElreVan.Policy
{
    /// <summary>
    /// How a command agent copies a file that already exists at its CopyTo location.
    /// </summary>
    public enum CopyOption
    {
        Overwrite,
        DoNotOverwrite
    }
}
