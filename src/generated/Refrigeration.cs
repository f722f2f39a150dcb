namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents an active refrigeration cooling device.
    /// </summary>
    public class Refrigeration : WMISysInfo
    {
        public Refrigeration()
        {
            // If no such device is present, no instances come back and nothing is added.
            Create("Refrigeration", "", "Cooling", "Win32_Refrigeration", null);
        }
    }
}
