// An example host: it does the Jalrerel application's part and no more. It loads the plug-in, asks for the extended
// system info as the Sysinfo tab does, and prints each item of the current baseline.
using System;
using Jalrerel.PluginSDK.DataModel;

namespace Jalrerel.SysInfo.Example
{
    internal static class Program
    {
        private static void Main()
        {
            PlainHost host = new PlainHost("baseline.xml");
            new Plugin().Load(host);
            host.RequestExtendedSysInfo();

            Console.WriteLine();
            foreach (SystemInfoItem item in host.CurrentBaseline.SystemInfo)
            {
                string value = string.Join(" / ", item.Value.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None));
                Console.WriteLine("[" + item.Topic + "] " + item.Category + " / " + item.Header + " #" + item.Instance + ": " + value);
            }
            Console.WriteLine("Baseline saved to " + host.BaselineFile);
        }
    }
}
