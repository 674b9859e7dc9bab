using System;
using System.IO;

namespace WpfAppTest.Proj_folder
{
    /// <summary>
    /// The folder the program runs from, without a trailing separator. The build copies
    /// GrammarsXML\ and iconstest\ there.
    /// </summary>
    static class Project_folder
    {
        public static string GetProject_folder()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }
    }
}
