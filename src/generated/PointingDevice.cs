namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the type of pointing device (for example, mouse, trackball, light pen, joystick) that is installed on a computer system.
    /// </summary>
    public class PointingDevice : WMISysInfo
    {
        public PointingDevice()
        {
            // Added to the same baseline as the other classes, concurrently and under a lock.
            Create("Pointing Device", "", "Peripherals", "Win32_PointingDevice", null);
        }
    }
}
