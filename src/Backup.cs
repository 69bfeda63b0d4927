using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class Backup
    {
        public static void PrimaryBackup() { }
        public static void BackupOnClose() { }
        public static void StopBackupTimer() { }
    }
}
