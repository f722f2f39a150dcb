/*
 * Runs the system-info collection inside the host. Load keeps the host in a static field, which
 * SysInfoBuilder reads through Application. It then builds and saves the baseline and logs the
 * times.
 */
using Jalrerel.PluginSDK;
using System.Diagnostics;

namespace Jalrerel.SysInfo
{
    public class Plugin : IJalrerelPlugin
    {
        static IJalrerelApplication _application;

        public Plugin()
        { }

        #region IJalrerelPlugin Members

        public static IJalrerelApplication Application
        {
            get { return _application; }
        }


        public void Load(IJalrerelApplication application)
        {
            _application = application;

            Stopwatch sw = new Stopwatch();
            sw.Start();

            SysInfoBuilder.BuildSysInfo();

            _application.WriteLog("BaselineElapsed: " + sw.ElapsedMilliseconds);
            _application.Data.SaveCurrentBaseline();

            // The stopwatch keeps running, so this figure includes the build time logged above.
            _application.WriteLog("SaveElapsed: " + sw.ElapsedMilliseconds);

            sw.Stop();
        }

        public void Unload()
        {

        }
        #endregion


    }
}
