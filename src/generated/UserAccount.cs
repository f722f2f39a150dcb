namespace Jalrerel.SysInfo.WMI.Autogen
{
    /// <summary>
    /// Represents a system account. A computer system can have any number of user accounts. Managing user profiles on a computer running a Windows operating system is becoming a complex administrative task as more applications are programmed for network access. By using managed user profiles, you can save administrative time while improving security in the computer operating system. In addition to local accounts, there are two built-in accounts: Network and Interactive. Accounts with the Network property are intended to access the computer over the network. Accounts with the Interactive property are intended to access the computer directly by signing in. Do not use Network because both types of users can access the system, but not all types of users can log on through Terminal Services. For example, IIS uses the Network user account, but that user account does not have permission to log on through Terminal Services.
    /// </summary>
    public class UserAccount : WMISysInfo
    {
        public UserAccount()
        {
            // Every account is one instance, and each adds one item per property, so the item
            // count grows with the number of accounts. The dictionary keeps only the first
            // account's property descriptions.
            Create("User Account", "_Anzahl", "Accounts", "Win32_UserAccount", "Name");
        }
    }
}
