// Stands in for the host media center's library: its config folder is the current working
// directory.
using System.IO;

namespace MediaPortal.Configuration
{
    public static class Config
    {
        public enum Dir
        {
            Config
        }

        public static string GetFile(Dir directory, string fileName)
        {
            return Path.Combine(Directory.GetCurrentDirectory(), fileName);
        }
    }
}
