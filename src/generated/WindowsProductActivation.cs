namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents information about the Windows operating system product activation service.
    /// </summary>
    public class WindowsProductActivation : WMISysInfo
    {
        public WindowsProductActivation()
        {
            // If loading this class throws, the worker logs it and the others still finish.
            Create("Product Activation", "_Anzahl", "OS", "Win32_WindowsProductActivation", null);
        }
    }
}
