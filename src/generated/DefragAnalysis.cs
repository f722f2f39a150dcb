namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the defragmentation analysis results for a given logical disk.
    /// </summary>
    public class DefragAnalysis : WMISysInfo
    {
        public DefragAnalysis()
        {
            // Its load time in milliseconds is logged with its DisplayName when its worker
            // finishes.
            Create("Defrag Analysis", "_Anzahl", "System", "Win32_DefragAnalysis", null);
        }
    }
}
