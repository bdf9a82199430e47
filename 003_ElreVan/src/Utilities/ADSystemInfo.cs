namespace ElreVan.Utilities
{
    using System;

    /// <summary>
    /// Creates the ADSystemInfo COM object that describes the logged-on user, the computer and
    /// their domain.
    /// </summary>
    public static class ADSystemInfo
    {
        public static IADsADSystemInfo GetInstance()
        {
            Tracer.LogEntrace();
            IADsADSystemInfo info = (IADsADSystemInfo)Activator.CreateInstance(Type.GetTypeFromProgID("ADSystemInfo", true));
            Tracer.LogExit(info);
            return info;
        }
    }
}
