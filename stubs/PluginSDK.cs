// Stand-in for the Jalrerel host's SDK, Jalrerel.PluginSDK and Jalrerel.PluginSDK.DataModel, which are not to be had:
// only the members that the plug-in uses, written from its callers.
using System;
using System.Collections.Generic;
using Jalrerel.PluginSDK.DataModel;

namespace Jalrerel.PluginSDK
{
    public interface IJalrerelPlugin
    {
        void Load(IJalrerelApplication application);
        void Unload();
    }

    public interface IJalrerelApplication
    {
        List<string> Log { get; }
        IJalrerelData Data { get; }
        void WriteLog(string line);
    }

    public interface IJalrerelData
    {
        Baseline CurrentBaseline { get; }
        bool IsExtendedSysInfoReady { get; set; }
        event EventHandler ExtendedSysInfoRequested;
        void SaveCurrentBaseline();
    }
}

namespace Jalrerel.PluginSDK.DataModel
{
    public class Baseline
    {
        public List<SystemInfoItem> SystemInfo { get; } = new List<SystemInfoItem>();
        public SystemInfoDictionary SystemInfoDictionary { get; set; }
        public long TotalPhysicalMemory { get; set; }
    }

    public class SystemInfoItem
    {
        public string Topic { get; set; }
        public string Category { get; set; }
        public string Header { get; set; }
        public int Priority { get; set; }
        public int Instance { get; set; }
        public string Value { get; set; }
    }

    // The descriptions of the items, by topic, category and header.
    public class SystemInfoDictionary : Dictionary<string, string>
    {
        public static string BuildKey(string topic, string category, string header)
        {
            return topic + "|" + category + "|" + header;
        }
    }

    public interface ISysInfo
    {
        string DisplayName { get; }
        string Category { get; }
        ISysInfoInstance[] Instances { get; }
        void LoadInstances();
    }

    public interface ISysInfoInstance
    {
        string[] Properties { get; }
        string GetPropertyValue(string property);
        string GetPropertyDescription(string property);
    }
}
