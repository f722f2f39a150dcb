namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents a device that can interpret a sequence of instructions on a computer running on a Windows operating system. On a multiprocessor computer, one instance of the Win32_Processor class exists for each processor.
    /// </summary>
    public class Processor : WMISysInfo
    {
        public Processor()
        {
            // Win32_Processor is also queried directly by BuildSysInfo for the simple processor
            // item.
            Create("CPU", "", "System", "Win32_Processor", "Name");
        }
    }
}
