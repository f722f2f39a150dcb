using System;
using System.IO;
using Jalrerel.SysInfo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jalrerel.SysInfo.Tests
{
    // The plain host with the plug-in loaded, on the tests' CIM repository, as the Jalrerel application loads it.
    internal static class TestMachine
    {
        public static PlainHost LoadPlugin(string repository = "test-machine.xml")
        {
            // The plug-in is loaded only after this variable is set, so it finds the repository
            // file copied beside the test binaries.
            Environment.SetEnvironmentVariable("JALREREL_WMI_REPOSITORY", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, repository));
            PlainHost host = new PlainHost(Path.GetTempFileName());
            new Plugin().Load(host);
            return host;
        }
    }
}
