namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents quota settings associated with a particular disk volume.
    /// </summary>
    public class QuotaSetting : WMISysInfo
    {
        public QuotaSetting()
        {
            // An exception here is logged by the worker; the save still happens after all joins.
            Create("Quota Setting", "_Anzahl", "OS", "Win32_QuotaSetting", null);
        }
    }
}
