using System;

namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Class provides access to a Win32 cache memory.
    /// </summary>
    public class CacheMemory : WMISysInfo
    {
        public CacheMemory()
        {
            // "Total-Phys-Memory" is the same text BuildSysInfo uses as a simple item header.
            Create("Cache Memory", "", "Total-Phys-Memory", "Win32_CacheMemory", @"Kontext");
        }
    }
}
