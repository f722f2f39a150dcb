using System;

namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents actual physical memory (memory chips) on the computer system. Manufacturer, SerialNumber, and Tag are the only writeable properties. All of the other properties are read-only.
    /// </summary>
    public class PhysicalMemory : WMISysInfo
    {
        public PhysicalMemory()
        {
            // Uses the text "Total-Phys-Memory", which is also the header of the simple total
            // memory item.
            Create("Physical Memory", "", "Total-Phys-Memory", "Win32_PhysicalMemory", null);
        }
    }
}
