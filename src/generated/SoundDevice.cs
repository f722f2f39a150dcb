namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the properties of a sound card device.
    /// </summary>
    public class SoundDevice : WMISysInfo
    {
        public SoundDevice()
        {
            // Its load time is written to the log under its display name.
            Create("Sound Device", "", "Adapters", "Win32_SoundDevice", null);
        }
    }
}
