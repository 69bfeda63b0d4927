using System.Collections.Generic;

namespace ZalleDor
{
    /// <summary>
    /// The contacts of the open log file, in the order of the file.
    /// </summary>
    public static class QSOList
    {
        public static List<VariablesQSORecord> QSOlist = new List<VariablesQSORecord>();
    }
}
