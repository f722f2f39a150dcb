namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the cooling intermediate between the heat source and ambient air.
    /// </summary>
    public class HeatPipe : WMISysInfo
    {
        public HeatPipe()
        {
            // Processed on its own worker thread, in parallel with the other classes.
            Create("Heat Pipe", "", "Cooling", "Win32_HeatPipe", null);
        }
    }
}
