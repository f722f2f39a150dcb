namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the properties of a temperature probe.
    /// </summary>
    public class TemperatureProbe : WMISysInfo
    {
        public TemperatureProbe()
        {
            // With no probe instances from WMI, this class contributes no items.
            Create("Temperature Probe", "", "System", "Win32_TemperatureProbe", @"Kontext");
        }
    }
}
