using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;

namespace ZalleDor
{
    /// <summary>
    /// The one open connection to the log file. SQLite (Mono.Data.Sqlite) stands in for the Access database engine:
    /// its table tblContacts has one column per field of VariablesQSORecord.
    /// </summary>
    public static class AccessDatabaseManager
    {
        /// <summary>
        /// These fields, in this order, are the table's columns and the names of the @ parameters.
        /// An existing table keeps the columns it was created with.
        /// </summary>
        private static readonly FieldInfo[] Fields = typeof(VariablesQSORecord).GetFields();
        private static readonly object DatabaseLock = new object();  //the saving thread shares the connection
        private static SqliteConnection connection;
        private static string connectionPath = "";

        /// <summary>
        /// A command on the log file at path, opened (and its table created) when needed.
        /// </summary>
        private static SqliteCommand Command(string path, string sql)
        {
            path = ApplicationPath.ToLocalPath(path);
            // Only one log file is open at a time. Asking for another path closes the current
            // connection first.
            if (connection == null || connectionPath != path)
            {
                CloseMDBConnection();
                SqliteConnection opened = new SqliteConnection("Data Source=" + path);
                opened.Open();  //a file that can't be opened leaves no connection, so the next command tries again
                connection = opened;
                connectionPath = path;
                // Doubles become REAL and all else TEXT, as in "fldCall TEXT". fldPrimaryKey as
                // INTEGER PRIMARY KEY lets SQLite give a new row its key.
                string columns = string.Join(", ", Fields.Select(f => f.Name + (f.Name == "fldPrimaryKey" ? " INTEGER PRIMARY KEY" : f.FieldType == typeof(double) ? " REAL" : " TEXT")));
                new SqliteCommand("create table if not exists tblContacts (" + columns + ")", connection).ExecuteNonQuery();
            }
            return new SqliteCommand(sql, connection);
        }

        /// <summary>
        /// Runs sql on the log file, the fields of qso as its parameters (@fldCall ...), and returns its first value.
        /// </summary>
        public static object Execute(string path, string sql, VariablesQSORecord qso)
        {
            // Command itself takes no lock, so callers hold DatabaseLock. The lock is re-entrant,
            // so CloseMDBConnection can take it again from inside Command.
            lock (DatabaseLock)
            {
                using (SqliteCommand command = Command(path, sql))
                {
                    foreach (FieldInfo field in Fields)
                    {
                        // Every field is bound, whether or not sql names it.
                        command.Parameters.AddWithValue("@" + field.Name, field.GetValue(qso));
                    }
                    // This is the first column of the first row, or null when there are no rows.
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Adds a contact; the log file gives it the next key.
        /// </summary>
        public static void Insert(string path, VariablesQSORecord qso)
        {
            // The key is left out so the log file assigns it.
            string[] columns = Fields.Where(f => f.Name != "fldPrimaryKey").Select(f => f.Name).ToArray();
            Execute(path, "insert into tblContacts (" + string.Join(", ", columns) + ") values (@" + string.Join(", @", columns) + ")", qso);
        }

        public static List<VariablesQSORecord> Query(string path, string sql)
        {
            List<VariablesQSORecord> qsos = new List<VariablesQSORecord>();
            lock (DatabaseLock)
            {
                using (SqliteCommand command = Command(path, sql))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        VariablesQSORecord qso = new VariablesQSORecord();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // Result columns are matched to fields by name. A column with no
                            // matching field, such as count(*), is skipped, and NULL leaves the
                            // field at its default.
                            FieldInfo field = typeof(VariablesQSORecord).GetField(reader.GetName(i));
                            if (field != null && !reader.IsDBNull(i))
                            {
                                // With the invariant culture, a TEXT "14.074" read into a double
                                // field gives 14.074 on any locale.
                                field.SetValue(qso, Convert.ChangeType(reader.GetValue(i), field.FieldType, CultureInfo.InvariantCulture));
                            }
                        }
                        qsos.Add(qso);
                    }
                }
            }
            return qsos;
        }

        public static void CloseMDBConnection()
        {
            lock (DatabaseLock)
            {
                if (connection != null)
                {
                    connection.Dispose();
                    connection = null;
                }
            }
        }
    }
}
