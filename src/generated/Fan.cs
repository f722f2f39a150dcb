namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents an active cooling device, such as a fan in a computer system.
    /// </summary>
    public class Fan : WMISysInfo
    {
        public Fan()
        {
            // If WMI returns no fan instances, this class contributes no items.
            Create("Fan", "", "Cooling", "Win32_Fan", null);
        }
    }
}
