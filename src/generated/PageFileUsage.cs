namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the amount of disk space used by an installed page file.
    /// </summary>
    public class PageFileUsage : WMISysInfo
    {
        public PageFileUsage()
        {
            // A failure while loading is caught and logged without stopping the other workers.
            Create("Page File Usage", "_Anzahl", "OS", "Win32_PageFileUsage", null);
        }
    }
}
