namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents an activated device that is part of a computer system motherboard.
    /// </summary>
    public class OnBoardDevice : WMISysInfo
    {
        public OnBoardDevice()
        {
            // Discovered through reflection, so it must keep a public parameterless constructor.
            Create("On-Board Device", "", "System", "Win32_OnBoardDevice", @"Einträge");
        }
    }
}
