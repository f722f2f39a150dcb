/*
 * Fills the host's current baseline with system information in two stages. BuildSysInfo runs at
 * load: it clears the baseline, adds five fixed items (processor, memory, disk, graphics, OS) with
 * their descriptions, and subscribes to the extended-info request event. When that event fires,
 * each type in this assembly whose name contains "autogen" and that implements ISysInfo is
 * instantiated and run on its own thread, appending items to the shared baseline under locks.
 * After all threads join, the baseline is saved and marked ready, so later requests return at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;

using Jalrerel.PluginSDK.DataModel;

namespace Jalrerel.SysInfo
{
    public class SysInfoBuilder
    {

        private SysInfoBuilder()
        { }

        /// <summary>
        /// Caches Wmi_Select results by class and property for the life of the process, so a later
        /// BuildSysInfo call reuses earlier values instead of querying WMI again.
        /// </summary>
        static Dictionary<string, string> WMIDictionary = new Dictionary<string, string>();

        #region  SysInfoItem Machers

        /// <summary>
        /// The topic is stored as given, while category, header and value pass through the
        /// XML-character cleaner. The value also loses braces, double quotes and commas, has "\r
        /// \r" turned into CRLF and is trimmed, e.g. "{a, b}" becomes "a b". ToString is called on
        /// val directly, so val must not be null.
        /// </summary>
        private static SystemInfoItem BuildItem(object val, string topic, string category, string header, int prio, int instance)
        {
            SystemInfoItem SI = new SystemInfoItem();

            SI.Topic = topic;
            SI.Category = NETXPF.Library.Format.CleanInvalidXmlChars(category);
            SI.Header = NETXPF.Library.Format.CleanInvalidXmlChars(header);
            SI.Instance = instance;
            SI.Priority = prio;
            SI.Value = NETXPF.Library.Format.CleanInvalidXmlChars(val.ToString()
                                                .Replace("{", String.Empty)
                                                .Replace("}", String.Empty)
                                                .Replace("\"", String.Empty)
                                                .Replace(",", String.Empty)
                                                .Replace("\r \r", "\r\n")
                                                .Replace("\r \r", "\r\n")
                                                .Replace("\r \r", "\r\n")
                                                .Replace("\r \r", "\r\n").Trim());
            return SI;
        }

        /// <summary>
        /// Each loaded instance turns every property into one item, with the property's position as
        /// priority and a zero-based instance counter. A description is stored only the first time
        /// a category/name/property key appears, so instances with the same properties add no
        /// duplicates.
        /// </summary>
        private static void AddSysInfo(Baseline bl, ISysInfo sysinfo)
        {
            // Instances are loaded here, on the worker thread, so each source's loading runs in
            // parallel with the others.
            sysinfo.LoadInstances();

            int instanceIndex = 0;

            foreach (ISysInfoInstance iinstance in sysinfo.Instances)
            {
                // Priority restarts at 0 for each instance, so items of different instances share
                // priorities and are told apart by instanceIndex.
                int prio = 0;
                foreach (string prop in iinstance.Properties)
                {
                    // Several worker threads append to the same baseline lists, so each list is
                    // locked for its own update.
                    lock (bl.SystemInfo)
                    {
                        bl.SystemInfo.Add(BuildItem(iinstance.GetPropertyValue(prop), sysinfo.Category, sysinfo.DisplayName, prop, prio, instanceIndex));
                    }

                    lock (bl.SystemInfoDictionary)
                    {
                        string key = NETXPF.Library.Format.CleanInvalidXmlChars(SystemInfoDictionary.BuildKey(sysinfo.Category, sysinfo.DisplayName, prop));
                        // The check and the add share one lock, so two threads reporting the same
                        // key cannot both pass the check.
                        if (!bl.SystemInfoDictionary.ContainsKey(key))
                        {
                            bl.SystemInfoDictionary.Add(key, NETXPF.Library.Format.CleanInvalidXmlChars(iinstance.GetPropertyDescription(prop)));
                        }
                    }

                    prio++;
                }

                instanceIndex++;
            }
        }

        /// <summary>
        /// Used by the fixed items, which always have a single instance 0.
        /// </summary>
        private static SystemInfoItem BuildItem(object val, string topic, string category, string header, int prio)
        {
            return BuildItem(val, topic, category, header, prio, 0);
        }
        #endregion





        #region  WMI-Helper
        private static string Wmi_TestForNull(object val)
        {
            if (val == null)
            {
                return "N/A";
            }
            else
            {
                return val.ToString();
            }
        }

        /// <summary>
        /// Reads the property from the first object the WQL query returns, e.g. SELECT Name FROM
        /// Win32_Processor reads only the first processor. A null value is cached as "N/A". An
        /// empty result also returns "N/A" but is not cached, so that class is queried again next
        /// time.
        /// </summary>
        private static string Wmi_Select(string scope, string propertyname)
        {
            string key = scope + "wmiSelect" + propertyname;
            if (WMIDictionary.ContainsKey(key))
                return WMIDictionary[key];

            ManagementObjectSearcher ms = new ManagementObjectSearcher("SELECT " + propertyname + " FROM " + scope);

            foreach (ManagementObject wqi in ms.Get())
            {
                if (wqi[propertyname] == null)
                {
                    WMIDictionary.Add(key, "N/A");
                    return "N/A";
                }

                WMIDictionary.Add(key, wqi[propertyname].ToString());
                return wqi[propertyname].ToString();
            }

            return "N/A";
        }
        #endregion

        /// <summary>
        /// A worker's entry point; the container carries baseline and source because a thread start
        /// passes one object. Exceptions are logged instead of escaping the thread, so the join
        /// loop in the event handler still completes.
        /// </summary>
        private static void SysInfoWorkerThreadMethod(object oSysinfo)
        {
            try
            {
                SInfoItemContainer o = (SInfoItemContainer)oSysinfo;
                int ticksbegin, ticksend;

                // TickCount is in milliseconds, so ticks of 1500 and 1820 log "DisplayName: 320".
                ticksbegin = Environment.TickCount;
                SysInfoBuilder.AddSysInfo(o.Baseline, o.SysInfo);
                ticksend = Environment.TickCount;
                // Serialises the timing lines that several workers write to the shared log.
                lock (Plugin.Application.Log)
                {
                    Plugin.Application.WriteLog(o.SysInfo.DisplayName + ": " + (ticksend - ticksbegin));
                }
            }
            catch (Exception e)
            {
                Plugin.Application.WriteLog(e.ToString());
            }
        }

        /// <summary>
        /// Replaces the simple section of the current baseline. Extended info is gathered only
        /// later, through the event subscribed here.
        /// </summary>
        public static void BuildSysInfo()
        {
            //Vor dem Reiter-Sysinfo muss einmal Execute Extended Sym Infos aufgerufen werden!
            Plugin.Application.Data.ExtendedSysInfoRequested += new EventHandler(SysInfoBuilder_ExtendedSysInfoRequested);

            //Legacy: Simple-Sysinfo holen
            Baseline bl = Plugin.Application.Data.CurrentBaseline;
            bl.SystemInfo.Clear();

            // A loaded baseline may carry no dictionary, so one is created before use.
            if (bl.SystemInfoDictionary == null) bl.SystemInfoDictionary = new SystemInfoDictionary();
            // Clearing first keeps the fixed keys added below from meeting existing entries.
            bl.SystemInfoDictionary.Clear();

            // Used for total physical memory and the OS full name.
            Microsoft.VisualBasic.Devices.Computer computer = new Microsoft.VisualBasic.Devices.Computer();



            //Processor
            string proc = Wmi_Select("Win32_Processor", "Name").Replace("  ", String.Empty);
            // Drops the clock text from the name, e.g. "CPU X @ 3.20GHz" becomes "CPU X ".
            if (proc.Contains("@"))
            {
                proc = proc.Remove(proc.IndexOf('@'));
            }
            // With 4 cores and 3200 MHz the item reads "CPU X \r4 Cores\r 3200 MHz"; with one
            // processor the cores line is left out.
            if (Environment.ProcessorCount > 1)
            {
                proc = proc + "\r";
                proc = proc + Environment.ProcessorCount.ToString();
                proc = proc + " Cores\r";
            }
            proc = proc + " " + Wmi_Select("Win32_Processor", "CurrentClockSpeed") + " MHz";
            bl.SystemInfo.Add(BuildItem(proc, "Simple System Info", "Processor", "Processor-Identification", 0));
            bl.SystemInfoDictionary.Add(SystemInfoDictionary.BuildKey("Simple System Info", "Processor", "Processor-Identification"), "Anzahl und Typ der verwendeten Hauptprozessoren. Es werden alle installierten Rechenkerne explizit aufgeführt.");
            #region Get Memory size
            // Stored on the baseline as a number as well as a formatted item.
            bl.TotalPhysicalMemory = (long)computer.Info.TotalPhysicalMemory;
            bl.SystemInfo.Add(BuildItem(NETXPF.Library.Format.FormatSize(bl.TotalPhysicalMemory, 3), "Simple System Info", "Processor", "Total-Phys-Memory", 1));
            bl.SystemInfoDictionary.Add(SystemInfoDictionary.BuildKey("Simple System Info", "Processor", "Total-Phys-Memory"), "Der physikalisch in dem System vorhandene Arbeitsspeicherumfang. Informationstechnisch bedingt, fassen LCD64WIN-Versionen, bis einschließlich 4.2 GiB (GibiByte) auf.");
            #endregion
            #region  DISKINFO
            // Only the first disk drive is shown; caption and size each come from their own query,
            // reading the first object returned.
            string PATH = Wmi_Select("Win32_DiskDrive", "Caption");
            // A size that is not a number, including "N/A" from an empty or null result, shows as
            // "N/A" instead of throwing.
            string SIZE = long.TryParse(Wmi_Select("Win32_DiskDrive", "Size"), out long size) ? NETXPF.Library.Format.FormatSize(size, 2) : "N/A";

            string di = PATH + "\r\n" + SIZE;
            bl.SystemInfo.Add(BuildItem(di, "Simple System Info", "Processor", "Disk-Info", 2));
            bl.SystemInfoDictionary.Add(SystemInfoDictionary.BuildKey("Simple System Info", "Processor", "Disk-Info"), "");
            #endregion
            #region GRAPHICS
            bl.SystemInfo.Add(BuildItem(Wmi_Select("Win32_VideoController", "Caption"), "Simple System Info", "Processor", "Product", 3));
            bl.SystemInfoDictionary.Add(SystemInfoDictionary.BuildKey("Simple System Info", "Processor", "Product"), "");
            #endregion
            #region OS

            // IntPtr.Size is 8 in a 64-bit process, so this reports the bitness of the running
            // process.
            bl.SystemInfo.Add(BuildItem(computer.Info.OSFullName + "\r\n" + ((IntPtr.Size > 4) ? "64Bit" : "32Bit"), "Simple System Info", "Processor", "OS", 4));
            bl.SystemInfoDictionary.Add(SystemInfoDictionary.BuildKey("Simple System Info", "Processor", "OS"), "OS 32 oder 64 Bit");

            #endregion
        }

        /// <summary>
        /// Gathers extended info once: it starts one thread per matching source and blocks the
        /// caller until all of them finish.
        /// </summary>
        private static void SysInfoBuilder_ExtendedSysInfoRequested(object sender, EventArgs e)
        {
            if (Plugin.Application.Data.IsExtendedSysInfoReady) return;

            System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            List<Thread> hWorkerThreadList = new List<Thread>();

            foreach (Type type in asm.GetTypes())
            {
                if (type.FullName.ToLower().Contains("autogen"))
                {
                    object o = asm.CreateInstance(type.FullName);

                    // Types that do not implement ISysInfo get no worker.
                    if (o is ISysInfo)
                    {
                        Thread oWorkerThread = new Thread(new ParameterizedThreadStart(SysInfoWorkerThreadMethod));
                        // Copies the caller's cultures, so values the sources format on the worker
                        // follow the same culture as the calling thread.
                        oWorkerThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                        oWorkerThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;

                        SInfoItemContainer oSysinfo = new SInfoItemContainer();
                        // Every worker gets the same baseline, which is why AddSysInfo locks its
                        // lists.
                        oSysinfo.Baseline = Plugin.Application.Data.CurrentBaseline;
                        oSysinfo.SysInfo = (ISysInfo)o;
                        oWorkerThread.Start(oSysinfo);
                        hWorkerThreadList.Add(oWorkerThread);
                    }
                }
            }

            // Saving must wait until no worker is still appending items.
            foreach (Thread workerthread in hWorkerThreadList)
            {
                workerthread.Join();
            }

            Plugin.Application.Data.SaveCurrentBaseline();

            // Set last, so the flag reports ready only for a fully gathered and saved baseline.
            Plugin.Application.Data.IsExtendedSysInfoReady = true;

        }

        private sealed class SInfoItemContainer
        {
            //Das hier ist ein wenig billiger c#-Hack.
            //Eigentlich möchte man mit delegates arbeiten und anonymous methods.
            //Aber leider kann der ThreadPool keine Funktionen mit mehr als einem Parameter starten.
            //und mit lock-statements kann man natürlich auch nix anfangen,
            // sonst wirden die Threads ja formell hintereinendergeschaltet. 
            public Baseline Baseline;
            public ISysInfo SysInfo;
        }
    }
}
