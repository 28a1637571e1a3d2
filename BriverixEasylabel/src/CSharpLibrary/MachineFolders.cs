using System;

namespace Briverix.Easylabel.CSharpLibrary
{
    /// <summary>
    /// Folders of the machine shared by all its users.
    /// </summary>
    public class MachineFolders
    {
        public static string AllUsersApplicationData()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }
    }
}
