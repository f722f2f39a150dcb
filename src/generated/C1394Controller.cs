namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents a Win32 IEEE 1394 device controller.
    /// </summary>
    public class C1394Controller : WMISysInfo
    {
        public C1394Controller()
        {
            // Loaded at the same time as all other Autogen classes, into the same baseline.
            Create("IEEE 1394 Controller", "", "Controllers", "Win32_1394Controller", null);
        }
    }
}
