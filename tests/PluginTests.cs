using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Jalrerel.PluginSDK.DataModel;
using Xunit;

namespace Jalrerel.SysInfo.Tests
{
    public class PluginTests
    {
        [Fact]
        public void LoadPutsTheSimpleSystemInfoIntoTheBaselineAndSavesIt()
        {
            PlainHost host = TestMachine.LoadPlugin();
            Baseline bl = host.CurrentBaseline;

            Assert.Equal(new[] { "Processor-Identification", "Total-Phys-Memory", "Disk-Info", "Product", "OS" }, bl.SystemInfo.Select(i => i.Header));
            Assert.All(bl.SystemInfo, i => Assert.Equal("Simple System Info|Processor", i.Topic + "|" + i.Category));
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, bl.SystemInfo.Select(i => i.Priority));
            string cores = Environment.ProcessorCount > 1 ? "\r" + Environment.ProcessorCount + " Cores\r" : "";
            Assert.Equal("Intel(R) Xeon(R) CPU E5-2680 v4 " + cores + " 2401 MHz", bl.SystemInfo[0].Value);
            Assert.True(bl.TotalPhysicalMemory > 0);
            Assert.Matches(@"^[\d.]+ GB$", bl.SystemInfo[1].Value);
            Assert.Equal("WDC WD10EZEX-08WN4A0\r\n931.51 GB", bl.SystemInfo[2].Value);
            Assert.Equal("N/A", bl.SystemInfo[3].Value);
            Assert.EndsWith("\r\n64Bit", bl.SystemInfo[4].Value);
            Assert.Equal(5, bl.SystemInfoDictionary.Count);
            Assert.Contains(host.Log, l => l.StartsWith("BaselineElapsed: "));
            Assert.Contains(host.Log, l => l.StartsWith("SaveElapsed: "));
            Assert.Equal(5, XDocument.Load(host.BaselineFile).Root.Elements("SystemInfoItem").Count());
        }

        // In a domain of its own, as the plug-in and the WMI stand-in keep what they read for the life of a domain.
        [Fact]
        public void LoadShowsTheSizeOfADiskThatReportsNoneAsNotAvailable()
        {
            string repository = Path.GetTempFileName();
            File.WriteAllText(repository, "<repository><class name='Win32_Processor'/><class name='Win32_VideoController'/><class name='Win32_DiskDrive'>"
                + "<property name='Caption' type='String'/><property name='Size' type='UInt64'/><instance><value name='Caption'>Card reader</value></instance></class></repository>");
            AppDomain domain = AppDomain.CreateDomain("card reader", null, AppDomain.CurrentDomain.SetupInformation);
            domain.SetData("repository", repository);
            domain.DoCallBack(LoadOnRepository);

            Assert.Equal("Card reader\r\nN/A", domain.GetData("Disk-Info"));
            AppDomain.Unload(domain);
        }

        private static void LoadOnRepository()
        {
            PlainHost host = TestMachine.LoadPlugin((string)AppDomain.CurrentDomain.GetData("repository"));
            AppDomain.CurrentDomain.SetData("Disk-Info", host.CurrentBaseline.SystemInfo[2].Value);
        }

        [Fact]
        public void TheExtendedRequestLoadsEachAutogenClassIntoTheBaselineOnce()
        {
            PlainHost host = TestMachine.LoadPlugin();
            Baseline bl = host.CurrentBaseline;
            host.RequestExtendedSysInfo();

            SystemInfoItem[] cpu = bl.SystemInfo.Where(i => i.Category == "CPU").ToArray();
            Assert.Equal(new[] { "Device ID", "Name", "Current Clock Speed" }, cpu.Select(i => i.Header));
            Assert.Equal(new[] { "CPU0", "Intel(R) Xeon(R) CPU E5-2680 v4 @ 2.40GHz", "2401" }, cpu.Select(i => i.Value));
            Assert.Equal(new[] { 0, 1, 2 }, cpu.Select(i => i.Priority));
            Assert.All(cpu, i => Assert.Equal("", i.Topic));
            Assert.Equal("The Current Clock Speed property specifies the current speed (in MHz) of this processor.",
                bl.SystemInfoDictionary[SystemInfoDictionary.BuildKey("", "CPU", "Current Clock Speed")]);
            Assert.Equal(new[] { "0 C:", "1 D:" }, bl.SystemInfo.Where(i => i.Category == "Logical Disk").Select(i => i.Instance + " " + i.Value));
            Assert.Contains(host.Log, l => l.StartsWith("CPU: "));
            Assert.Contains(host.Log, l => l.StartsWith("Win32_DefragAnalysis: Exception when loading instances"));
            Assert.DoesNotContain(bl.SystemInfo, i => i.Category == "Defrag Analysis");
            Assert.True(host.IsExtendedSysInfoReady);
            Assert.Equal(bl.SystemInfo.Count, XDocument.Load(host.BaselineFile).Root.Elements("SystemInfoItem").Count());

            int count = bl.SystemInfo.Count;
            host.RequestExtendedSysInfo();
            Assert.Equal(count, bl.SystemInfo.Count);
        }
    }
}
