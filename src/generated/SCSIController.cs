namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents a Win32 adapter device that connects via the Small Computer System Interface (SCSI) bus.
    /// </summary>
    public class SCSIController : WMISysInfo
    {
        public SCSIController()
        {
            // Its worker copies the requesting thread's cultures before starting.
            Create("SCSI Controller", "", "Controllers", "Win32_SCSIController", null);
        }
    }
}
