namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the resource for sending a print job to a printing device.
    /// </summary>
    public class Printer : WMISysInfo
    {
        public Printer()
        {
            // Each printer is an instance; descriptions are stored once per property.
            Create("Printer", "", "Peripherals", "Win32_Printer", null);
        }
    }
}
