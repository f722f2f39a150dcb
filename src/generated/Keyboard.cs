namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the type of keyboard device installed on a computer system.
    /// </summary>
    public class Keyboard : WMISysInfo
    {
        public Keyboard()
        {
            // Constructed during discovery only because its type name contains "autogen".
            Create("Keyboard", "", "Peripherals", "Win32_Keyboard", @"Einträge");
        }
    }
}
