using System.Collections.Generic;

namespace VELVADOR.Save_Data.SQLite
{
    public enum SqliteFieldType
    {
        String,
        Integer,
        Real,
        Blob,
    }

    /// <summary>
    /// A named column, with a value when it is part of a row.
    /// </summary>
    public class SqliteField
    {
        public string name;
        public SqliteFieldType type;
        public object value;

        public SqliteField(string name, SqliteFieldType type, object value)
        {
            this.name = name;
            this.type = type;
            this.value = value;
        }
    }

    /// <summary>
    /// A table: its primary key column first, then the added fields.
    /// </summary>
    public class SqliteTable
    {
        public string name;
        public List<SqliteField> fields = new List<SqliteField>();

        public SqliteTable(string name, string primaryKeyName, SqliteFieldType pkType)
        {
            this.name = name;
            fields.Add(new SqliteField(primaryKeyName, pkType, null));
        }

        public void AddField(string fieldName, SqliteFieldType fieldType)
        {
            fields.Add(new SqliteField(fieldName, fieldType, null));
        }
    }

    /// <summary>
    /// The database file name and the tables it must hold.
    /// </summary>
    public class SqliteSchema
    {
        public string dbName;
        public List<SqliteTable> tables = new List<SqliteTable>();

        public SqliteSchema(string dbName)
        {
            this.dbName = dbName;
        }

        public void AddTable(SqliteTable table)
        {
            tables.Add(table);
        }
    }

    /// <summary>
    /// Reads every row of a table.
    /// </summary>
    public class SqliteQuery
    {
        public string tableName;

        public SqliteQuery(string tableName)
        {
            this.tableName = tableName;
        }
    }

    public class SqliteQueryResult
    {
        public List<SqliteQueryResultRow> rows = new List<SqliteQueryResultRow>();
    }

    public class SqliteQueryResultRow
    {
        public Dictionary<SqliteField, object> fields = new Dictionary<SqliteField, object>();
    }
}
