/*
 * Builds and reads the text messages sent over the network. Message wraps a transaction and its
 * XML payload with the sender's name. Field pulls one tag's decoded text back out.
 * CreateStringRecord and ReadStringRecord turn a contact record into one tag per public field and
 * back; both walk the same GetFields list, so a record written by one reads back field for field
 * in the other.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;

namespace ZalleDor
{
    //<BOR><NTWK><FROM>..</FROM><TRANSACTION>..</TRANSACTION><XMLDATA>..</XMLDATA><EOR>, values HTML-escaped
    public static class NetworkLogging
    {
        public static bool TCPNetworkLogging = false;
        public static bool TCPNetworkClient = false;

        public static string Message(string transaction, string xmlData)
        {
            // Only the client name is HTML-encoded here; transaction and xmlData go in as given,
            // so xmlData must already be escaped, as CreateStringRecord produces it.
            return "<BOR><NTWK><FROM>" + WebUtility.HtmlEncode(NetworkBandAndChat.thisClientName) + "</FROM><TRANSACTION>" + transaction + "</TRANSACTION><XMLDATA>" + xmlData + "</XMLDATA><EOR>";
        }

        //The unescaped text of the first <name>...</name> in the message, or ""
        public static string Field(string message, string name)
        {
            // Splitting on both tags gives at least three parts when the pair is present:
            // "a<X>b</X>c" splits into "a", "b" and "c", and parts[1] is the value; with no tag,
            // or only the opening one, fewer parts come back and the result is "".
            string[] parts = message.Split(new[] { "<" + name + ">", "</" + name + ">" }, StringSplitOptions.None);
            return parts.Length > 2 ? WebUtility.HtmlDecode(parts[1]) : "";
        }

        public static string CreateStringRecord(VariablesQSORecord qso)
        {
            // Each value is converted with the invariant culture, so a double 12.5 is written
            // "12.5" on any locale, matching the invariant parse in ReadStringRecord.
            return string.Concat(typeof(VariablesQSORecord).GetFields().Select(field => "<" + field.Name + ">" + WebUtility.HtmlEncode(Convert.ToString(field.GetValue(qso), CultureInfo.InvariantCulture)) + "</" + field.Name + ">"));
        }

        public static VariablesQSORecord ReadStringRecord(string message)
        {
            VariablesQSORecord qso = new VariablesQSORecord();
            foreach (FieldInfo field in typeof(VariablesQSORecord).GetFields())
            {
                // A missing tag reads as "", which suits the string fields, but Convert.ChangeType
                // of "" to int or double throws a FormatException.
                field.SetValue(qso, Convert.ChangeType(Field(message, field.Name), field.FieldType, CultureInfo.InvariantCulture));
            }
            return qso;
        }
    }
}
