// Stand-in for Microsoft.VisualBasic.Devices.Computer, which Debian's Mono lacks: Info reads the running system.
using System;
using System.IO;
using System.Linq;

namespace Microsoft.VisualBasic.Devices
{
    public class Computer
    {
        public ComputerInfo Info { get; } = new ComputerInfo();
    }

    public class ComputerInfo
    {
        // MemTotal of /proc/meminfo, in bytes.
        public ulong TotalPhysicalMemory
        {
            get
            {
                string line = File.ReadLines("/proc/meminfo").First(l => l.StartsWith("MemTotal:"));
                return ulong.Parse(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]) * 1024;
            }
        }

        // PRETTY_NAME of /etc/os-release.
        public string OSFullName
        {
            get
            {
                string line = File.ReadLines("/etc/os-release").First(l => l.StartsWith("PRETTY_NAME="));
                return line.Substring("PRETTY_NAME=".Length).Trim('"');
            }
        }
    }
}
