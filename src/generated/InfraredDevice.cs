namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents an infrared (IR) port on a computer system.
    /// </summary>
    public class InfraredDevice : WMISysInfo
    {
        public InfraredDevice()
        {
            // The extended request joins this worker before the baseline is saved.
            Create("Infrared Device", "", "System", "Win32_InfraredDevice", null);
        }
    }
}
