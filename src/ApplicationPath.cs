using System.IO;

namespace ZalleDor
{
    /// <summary>
    /// File access for paths built with "\\", so that they land inside their folder on every system.
    /// </summary>
    public static class ApplicationPath
    {
        public static string ToLocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        public static bool FileExists(string path)
        {
            return File.Exists(ToLocalPath(path));
        }

        public static void DeleteFile(string path)
        {
            File.Delete(ToLocalPath(path));
        }
    }
}
