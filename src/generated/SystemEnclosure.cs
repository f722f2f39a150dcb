namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the properties that are associated with the physical system enclosure.
    /// </summary>
    public class SystemEnclosure : WMISysInfo
    {
        public SystemEnclosure()
        {
            // Picked up by the "autogen" name match in the extended request handler.
            Create("System Enclosure", "", "System", "Win32_SystemEnclosure", null);
        }
    }
}
