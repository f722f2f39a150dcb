namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the video controller hardware installed on the computer running Windows. This class can be used to initiate a device self-test. Self-tests are not supported under Windows NT.
    /// </summary>
    public class VideoController : WMISysInfo
    {
        public VideoController()
        {
            // BuildSysInfo also reads Win32_VideoController directly, taking only the first
            // adapter's Caption.
            Create("Video Controller", "", "Adapters", "Win32_VideoController", null);
        }
    }
}
