namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents a battery connected to the computer system. Based on the Smart Battery Data Specification v1.1, Win32_Battery should have the same properties and methods as the CIM_Battery class, which inherits from the CIM_StorageExtent class.
    /// </summary>
    public class Battery : WMISysInfo
    {
        public Battery()
        {
            // When WMI returns no battery instance, AddSysInfo adds no items for this class.
            Create("Battery", "", "System", "Win32_Battery", null);
        }
    }
}
