using System.Reflection;

namespace ZalleDor
{
    public static class ADIF
    {
        /// <summary>
        /// Readies a contact for the log file: no empty (null) fields; call, band and mode in the log's form.
        /// </summary>
        public static void FinalCheckBeforeAdding(ref VariablesQSORecord qso)
        {
            foreach (FieldInfo field in typeof(VariablesQSORecord).GetFields())
            {
                if (field.FieldType == typeof(string) && field.GetValue(qso) == null)
                {
                    field.SetValue(qso, "");
                }
            }
            qso.fldCall = qso.fldCall.Trim().ToUpper();
            qso.fldBand = qso.fldBand.Trim().ToUpper().TrimEnd('M');
            qso.fldMode = qso.fldMode.Trim().ToUpper();
        }
    }
}
