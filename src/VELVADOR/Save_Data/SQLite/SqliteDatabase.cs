/*
 * Builds the database from a SqliteSchema and reads and writes whole rows. The constructor opens
 * the file at once; if opening throws, the error is logged and the connection is dropped to null.
 * Each later call checks IsConnectionOpen first and returns -1 or null instead of throwing. Writes
 * go through parameterised INSERT OR REPLACE statements, and reads return every column of every
 * row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

namespace VELVADOR.Save_Data.SQLite
{
    /// <summary>
    /// A SQLite file named after the schema under Application.persistentDataPath. Opening it
    /// creates the schema's missing tables.
    /// </summary>
    public class SqliteDatabase
    {
        private readonly SqliteSchema _schema;
        private SqliteConnection _connection;

        public SqliteDatabase(SqliteSchema schema)
        {
            _schema = schema;
            // The instance comes back either with an open connection or, if anything in
            // OpenConnection threw, with a null one.
            OpenConnection();
        }

        public bool IsConnectionOpen()
        {
            // A failed open leaves _connection null, and Close leaves the state Closed. Every read
            // and write depends on this check to refuse work in either case.
            return _connection != null && _connection.State == System.Data.ConnectionState.Open;
        }

        public void OpenConnection()
        {
            try
            {
                // CreateDirectory does nothing when the folder already exists. It is called here
                // so the SQLite file can be created on the first run.
                Directory.CreateDirectory(Application.persistentDataPath);
                string path = Path.Combine(Application.persistentDataPath, _schema.dbName);
                _connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path }.ToString());
                _connection.Open();
                foreach (SqliteTable table in _schema.tables)
                {
                    List<string> columns = new List<string>();
                    for (int i = 0; i < table.fields.Count; i++)
                    {
                        // Only the first field becomes the primary key. For example, a table made
                        // with key "id" as Integer and then AddField("data", String) gives "id"
                        // INTEGER PRIMARY KEY, "data" TEXT.
                        columns.Add(Quote(table.fields[i].name) + " " + SqlType(table.fields[i].type) + (i == 0 ? " PRIMARY KEY" : ""));
                    }
                    using (SqliteCommand command = _connection.CreateCommand())
                    {
                        // Because of IF NOT EXISTS, a table that is already in the file keeps its
                        // old columns even if the schema has gained fields since.
                        command.CommandText = "CREATE TABLE IF NOT EXISTS " + Quote(table.name) + " (" + string.Join(", ", columns) + ")";
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("[SqliteDatabase] open failed: " + e.Message);
                // This also runs when the file opened but a CREATE TABLE failed, so a half-built
                // database is never left usable.
                CloseConnectionImmediately();
            }
        }

        public bool TryCloseConnection()
        {
            try
            {
                // After Close, _connection stays non-null but its state is no longer Open.
                // OpenConnection can run again later and replaces it with a new connection.
                _connection?.Close();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("[SqliteDatabase] close failed: " + e.Message);
                return false;
            }
        }

        public void CloseConnectionImmediately()
        {
            if (_connection == null)
                return;
            // ClearPool releases the pooled handles for this connection string, so the file is not
            // held open after Dispose.
            SqliteConnection.ClearPool(_connection);
            _connection.Dispose();
            _connection = null;
        }

        /// <summary>
        /// Inserts or replaces every row in one transaction. Returns the number of rows written,
        /// or -1 when anything failed (then nothing is written).
        /// </summary>
        public int ReplaceRowsInTable(string tableName, List<List<SqliteField>> rows)
        {
            if (!IsConnectionOpen())
                return -1;
            try
            {
                // All rows share one transaction. If any row throws, the using disposes the
                // transaction without Commit, and every earlier row in the batch is rolled back.
                using (SqliteTransaction transaction = _connection.BeginTransaction())
                {
                    foreach (List<SqliteField> row in rows)
                    {
                        using (SqliteCommand command = _connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            List<string> names = new List<string>();
                            List<string> parameters = new List<string>();
                            for (int i = 0; i < row.Count; i++)
                            {
                                names.Add(Quote(row[i].name));
                                parameters.Add("$p" + i);
                                // Values are bound as $p0, $p1 and so on, never pasted into the
                                // SQL text. A null value becomes DBNull, which is what SQLite
                                // needs for NULL.
                                command.Parameters.AddWithValue("$p" + i, row[i].value ?? DBNull.Value);
                            }
                            // For a row [id=1, data="x"] this becomes INSERT OR REPLACE INTO "t"
                            // ("id", "data") VALUES ($p0, $p1). A row with the same key is
                            // replaced as a whole, so any column left out of this row loses its
                            // old value.
                            command.CommandText = "INSERT OR REPLACE INTO " + Quote(tableName) + " (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", parameters) + ")";
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
                // This is the number of rows given to the method. An empty list commits nothing
                // and returns 0.
                return rows.Count;
            }
            catch (Exception e)
            {
                Debug.LogError("[SqliteDatabase] replace failed: " + e.Message);
                return -1;
            }
        }

        /// <summary>
        /// All rows of the query's table, each field keyed by its column; null on failure.
        /// </summary>
        public SqliteQueryResult QueryTable(SqliteQuery query)
        {
            if (!IsConnectionOpen())
                return null;
            try
            {
                SqliteQueryResult result = new SqliteQueryResult();
                using (SqliteCommand command = _connection.CreateCommand())
                {
                    command.CommandText = "SELECT * FROM " + Quote(query.tableName);
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            SqliteQueryResultRow row = new SqliteQueryResultRow();
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                // A NULL column comes back as DBNull, which FieldType below
                                // records as String.
                                object value = reader.GetValue(i);
                                // Each key is a new SqliteField, and SqliteField does not override
                                // Equals. A freshly made field therefore never finds a value here,
                                // so callers have to enumerate the entries. The recorded type
                                // comes from the value itself, not from the schema.
                                row.fields[new SqliteField(reader.GetName(i), FieldType(value), value)] = value;
                            }
                            result.rows.Add(row);
                        }
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                Debug.LogError("[SqliteDatabase] query failed: " + e.Message);
                return null;
            }
        }

        private static string Quote(string name)
        {
            // Embedded quotes are doubled, so the name a"b becomes "a""b".
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static string SqlType(SqliteFieldType type)
        {
            switch (type)
            {
                case SqliteFieldType.Integer: return "INTEGER";
                case SqliteFieldType.Real: return "REAL";
                case SqliteFieldType.Blob: return "BLOB";
                // String and any value the switch does not list map to TEXT.
                default: return "TEXT";
            }
        }

        private static SqliteFieldType FieldType(object value)
        {
            // The provider returns SQLite integers as long, reals as double, blobs as byte[] and
            // text as string. Anything else, DBNull included, is recorded as String.
            if (value is long) return SqliteFieldType.Integer;
            if (value is double) return SqliteFieldType.Real;
            if (value is byte[]) return SqliteFieldType.Blob;
            return SqliteFieldType.String;
        }
    }
}
