namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the attributes of a computer system's baseboard
    /// (also known as a motherboard or system board).Windows Vista: Win32_BaseBoard is expected to return information on a Win32_BaseBoard object, if such an object is instantiated. If no Win32_BaseBoard object is instantiated, the data returned is based on the information returned when a Win32_BaseBoard is created. If insufficient information is available, the provider can instantiate as much as possible to return valid data from either the Win32_BaseBoard object, if instantiated, or the presumed Win32_BaseBoard object. The value comes from the Win32_SystemEnclosure object.
    /// </summary>
    public class BaseBoard : WMISysInfo
    {
        public BaseBoard()
        {
            // Discovery matches on the full type name, so moving this class out of a namespace
            // containing "autogen" would drop it from the extended request.
            Create("Mainboard", "", "System", "Win32_BaseBoard", "motherboard");
        }
    }
}
