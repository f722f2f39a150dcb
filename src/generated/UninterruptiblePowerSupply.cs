namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents a device that provides power to a computer system in the event of a main power failure.
    /// </summary>
    public class UninterruptiblePowerSupply : WMISysInfo
    {
        public UninterruptiblePowerSupply()
        {
            // Without a UPS attached, WMI yields no instances, so nothing is added.
            Create("UPS", "", "System", "Win32_UninterruptiblePowerSupply", null);
        }
    }
}
