// Stand-in for the Jalrerel application, the plug-in's host, which is not rebuilt: it keeps the log, holds the current
// baseline, raises the request for the extended system info as its Sysinfo tab does, and saves the baseline to an XML file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Jalrerel.PluginSDK;
using Jalrerel.PluginSDK.DataModel;

namespace Jalrerel
{
    public class PlainHost : IJalrerelApplication, IJalrerelData
    {
        public PlainHost(string baselineFile)
        {
            BaselineFile = baselineFile;
        }

        public string BaselineFile { get; private set; }

        public List<string> Log { get; } = new List<string>();

        public IJalrerelData Data
        {
            get { return this; }
        }

        public Baseline CurrentBaseline { get; } = new Baseline();

        public bool IsExtendedSysInfoReady { get; set; }

        public event EventHandler ExtendedSysInfoRequested;

        public void WriteLog(string line)
        {
            lock (Log)
            {
                Log.Add(line);
                Console.WriteLine(line);
            }
        }

        // What the host does before it shows its Sysinfo tab.
        public void RequestExtendedSysInfo()
        {
            if (ExtendedSysInfoRequested != null)
                ExtendedSysInfoRequested(this, EventArgs.Empty);
        }

        public void SaveCurrentBaseline()
        {
            Baseline bl = CurrentBaseline;
            new XElement("Baseline", new XAttribute("TotalPhysicalMemory", bl.TotalPhysicalMemory),
                bl.SystemInfo.Select(i => new XElement("SystemInfoItem", new XAttribute("Topic", i.Topic), new XAttribute("Category", i.Category),
                    new XAttribute("Header", i.Header), new XAttribute("Priority", i.Priority), new XAttribute("Instance", i.Instance), i.Value)),
                bl.SystemInfoDictionary.Select(d => new XElement("Description", new XAttribute("Key", d.Key), d.Value)))
                .Save(BaselineFile);
        }
    }
}
