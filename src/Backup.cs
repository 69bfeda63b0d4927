using System;
using System.IO;

namespace ZalleDor
{
    /// <summary>
    /// Copies of the log file in the Backup folder beside it, one per backup, named by the time it was made.
    /// </summary>
    public static class Backup
    {
        public static void PrimaryBackup()
        {
            string logFile = ApplicationPath.ToLocalPath(MainWorker.userPathFile);
            if (File.Exists(logFile))
            {
                string folder = Path.Combine(MainWorker.userPathShared, "Backup");
                Directory.CreateDirectory(folder);
                File.Copy(logFile, Path.Combine(folder, Path.GetFileNameWithoutExtension(logFile) + DateTime.Now.ToString("-yyyyMMdd-HHmmss") + Path.GetExtension(logFile)), true);
            }
        }

        public static void BackupOnClose()
        {
            PrimaryBackup();
        }

        public static void StopBackupTimer()
        {
            //Backups are made on demand and on close: there is no timer to stop
        }
    }
}
