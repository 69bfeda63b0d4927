using System.Collections.Generic;

namespace ZalleDor
{
    /// <summary>
    /// Contacts read by a query on the log file, such as the log sorted on date.
    /// </summary>
    public static class QSOListTemp
    {
        public static List<VariablesQSORecord> QSOlistTemp = new List<VariablesQSORecord>();
    }
}
