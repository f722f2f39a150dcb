namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents a PCMCIA controller device in a computer system running Windows.
    /// </summary>
    public class PCMCIAController : WMISysInfo
    {
        public PCMCIAController()
        {
            // On machines without this controller the worker adds no items.
            Create("PCMCIA Controller", "", "Controllers", "Win32_PCMCIAController", null);
        }
    }
}
