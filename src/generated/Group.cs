namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents information about a group account. A group account allows access privileges to be changed for a list of users (for example, operators, supervisors, and so on) as opposed to changing the privileges on an individual basis. A Win32_Group object is associated with the user accounts that are members of the group.
    /// </summary>
    public class Group : WMISysInfo
    {
        public Group()
        {
            // Each group adds one item per property, so many groups mean many items in the
            // baseline list.
            Create("Group", "_Anzahl", "Accounts", "Win32_Group", "Name");
        }
    }
}
