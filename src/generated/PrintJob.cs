namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents the job of printing a given print file on any printer. This class defines the methods used for printing, deleting jobs, pausing jobs (for an individual job, without having to pause the printer), and pausing all print jobs without pausing the printer.Windows 7, Windows Server 2008 R2, Windows Vista, and Windows Server 2008: To configure the printer queue to enable users to pause and resume their own jobs, grant MANAGE_DOCUMENTS_PRIVILEGE permission to the Authenticated Users group as follows. This permission allows members of this group to change properties of documents owned by any user. Open the Printers folder. Right-click the printer and select Properties. Click the Security tab. In the Group or user names list box, click Add to add the Authenticated Users group. If taken off the list, the Authenticated Users group represents any user who has logged in to the computer. In the Permissions box, click to select the Manage Documents check box in the Allow column. Click Apply and then click OK.
    /// </summary>
    public class PrintJob : WMISysInfo
    {
        public PrintJob()
        {
            // Print jobs exist only while something is queued, so this class often yields no
            // instances and AddSysInfo then adds no items. Any job listed is a snapshot from the
            // extended request.
            Create("Print Job", "_Anzahl", "System", "Win32_PrintJob", null);
        }
    }
}
