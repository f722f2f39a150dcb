namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the settings of a virtual memory file.
    /// </summary>
    public class PageFile : WMISysInfo
    {
        public PageFile()
        {
            // Each page file yields its own instance, numbered from 0.
            Create("Page File", "_Anzahl", "OS", "Win32_PageFile", null);
        }
    }
}
