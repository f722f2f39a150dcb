namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents an Integrated Device Electronics (IDE) controller device.
    /// </summary>
    public class IDEController : WMISysInfo
    {
        public IDEController()
        {
            // Its items go into a baseline list that other workers share under a lock.
            Create("IDE Controller", "", "Controllers", "Win32_IDEController", null);
        }
    }
}
