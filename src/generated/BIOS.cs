namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the attributes of the computer system's basic input/output services (BIOS) are installed on a computer.
    /// </summary>
    public class BIOS : WMISysInfo
    {
        public BIOS()
        {
            // Created by reflection in the extended request; its instances load on a separate
            // worker thread.
            Create("BIOS", "_Anzahl", "System", "Win32_BIOS", null);
        }
    }
}
