using System.Linq;
using System.Management;
using Jalrerel.SysInfo.WMI;
using Jalrerel.SysInfo.WMI.Autogen;
using Xunit;

namespace Jalrerel.SysInfo.Tests
{
    /// <summary>
    /// Every test reloads the plug-in and resets the same process-wide variable, which is why test
    /// parallelization is turned off.
    /// </summary>
    public class WMITests
    {
        // The instances of a class of the tests' repository, loaded as an Autogen class loads them.
        private static WMIInstance[] Load(string className)
        {
            // Each call loads the plug-in afresh on the default repository, so tests do not depend
            // on one another's state.
            TestMachine.LoadPlugin();
            WMISysInfo sysInfo = new WMISysInfo();
            sysInfo.Create(className, "", "Test", className, null);
            sysInfo.LoadInstances();
            return sysInfo.Instances.Cast<WMIInstance>().ToArray();
        }

        [Fact]
        public void LoadPropertiesKeepsWhatCanBeShownUnderDisplayNames()
        {
            WMIInstance display = Load("Test_Display").Single();

            // Only these properties are kept, in this order and under display names.
            Assert.Equal(new[]
            {
                "Device ID", "Current Clock Speed", "Caption", "Primary", "Power Management Supported", "Last Boot Up Time", "Drive",
                "Codes", "Modes", "Total Bytes", "Cache Size", "Memory Size", "Uptime", "Load Percentage", "Availability", "Level",
                "Access", "Mode", "Small Size", "Medium Size", "Large Size", "Total Sectors"
            }, display.Properties);
            Assert.Equal("Unknown device", display.GetPropertyValue("Device ID"));
            Assert.Equal("The Device ID property identifies the display; Yes or No.", display.GetPropertyDescription("Device ID"));
            // A property with no description gives an empty string, not null.
            Assert.Equal("", display.GetPropertyDescription("Caption"));
        }

        [Fact]
        public void ValuesAreShownByTheirCimType()
        {
            WMIInstance display = Load("Test_Display").Single();

            Assert.Equal("Test display", display.GetPropertyValue("Caption"));
            Assert.Equal("Yes", display.GetPropertyValue("Primary"));
            Assert.Equal("No", display.GetPropertyValue("Power Management Supported"));
            Assert.Equal("1 Mar 2024 08:30:15", display.GetPropertyValue("Last Boot Up Time"));
            Assert.Equal(@"\\.\PHYSICALDRIVE0", display.GetPropertyValue("Drive"));
            // A long array shows its first fifteen items followed by "...".
            Assert.Equal("1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15...", display.GetPropertyValue("Codes"));
            Assert.Equal("A, B", display.GetPropertyValue("Modes"));
        }

        [Fact]
        public void NumbersAreShownInTheirUnits()
        {
            WMIInstance display = Load("Test_Display").Single();

            Assert.Equal("3 MB", display.GetPropertyValue("Total Bytes"));
            Assert.Equal("1.5 MB", display.GetPropertyValue("Cache Size"));
            Assert.Equal("2 GB", display.GetPropertyValue("Memory Size"));
            Assert.Equal("12.5 sec", display.GetPropertyValue("Uptime"));
            Assert.Equal("7 %", display.GetPropertyValue("Load Percentage"));
            // Clock speed and sector count are shown as bare numbers with no unit.
            Assert.Equal("3192", display.GetPropertyValue("Current Clock Speed"));
            Assert.Equal("20 KB", display.GetPropertyValue("Small Size"));
            Assert.Equal("32 MB", display.GetPropertyValue("Medium Size"));
            Assert.Equal("32 GB", display.GetPropertyValue("Large Size"));
            Assert.Equal("1953520065", display.GetPropertyValue("Total Sectors"));
        }

        [Fact]
        public void CodesAreShownByTheirNames()
        {
            WMIInstance display = Load("Test_Display").Single();

            Assert.Equal("Running/Full Power", display.GetPropertyValue("Availability"));
            Assert.Equal("Medium", display.GetPropertyValue("Level"));
            Assert.Equal("Read, Execute", display.GetPropertyValue("Access"));
            Assert.Equal("Write", display.GetPropertyValue("Mode"));
        }

        [Fact]
        public void FindKeyPropertyNamesTheKeyElseName()
        {
            TestMachine.LoadPlugin();
            // The key property is returned when there is one, and Name otherwise; Test_KeyString
            // also comes back as Name.
            Assert.Equal("DeviceID", WMI.WMI.FindKeyProperty(new ManagementClass("Test_Display")));
            Assert.Equal("Tag", WMI.WMI.FindKeyProperty(new ManagementClass("Test_Tagged")));
            Assert.Equal("Name", WMI.WMI.FindKeyProperty(new ManagementClass("Test_KeyString")));
            Assert.Equal("Name", WMI.WMI.FindKeyProperty(new ManagementClass("Test_NoKey")));
        }

        [Fact]
        public void ClassesAndInstancesDescribeThemselves()
        {
            TestMachine.LoadPlugin();
            DiskDrive diskDrive = new DiskDrive();
            diskDrive.LoadInstances();
            WMIInstance disk = (WMIInstance)diskDrive.Instances.Single();

            Assert.Equal("The Win32_DiskDrive class represents a physical disk drive.", diskDrive.Description);
            // A class with no description gives an empty string.
            Assert.Equal("", new DefragAnalysis().Description);
            Assert.Equal("The Win32_DiskDrive class represents a physical disk drive.", disk.Description);
            Assert.Equal(@"\\.\PHYSICALDRIVE0", disk.Descriptor);
            // An instance with no descriptor value is shown as "[Unknown]".
            Assert.Equal("[Unknown]", Load("Test_Tagged").Single().Descriptor);
        }
    }
}
