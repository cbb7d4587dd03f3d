// Stand-in for GameFramework.DataTable: data row and data table interfaces and the table itself.
using System;
using System.Collections.Generic;

namespace GameFramework.DataTable
{
    public interface IDataRow
    {
        int Id { get; }

        void ParseDataRow(string dataRowText);
    }

    public interface IDataTable<T> where T : IDataRow
    {
        T GetDataRow(int id);

        T[] GetAllDataRows();
    }

    /// <summary>Rows by id, kept in the order they were added.</summary>
    internal sealed class DataTable<T> : IDataTable<T> where T : IDataRow
    {
        private readonly Dictionary<int, T> m_Rows = new Dictionary<int, T>();
        private readonly List<T> m_Ordered = new List<T>();

        public void AddDataRow(string dataRowText)
        {
            T row = (T)Activator.CreateInstance(typeof(T));
            row.ParseDataRow(dataRowText);
            if (m_Rows.ContainsKey(row.Id))
            {
                // A duplicate id throws InvalidOperationException here; GameFramework throws
                // GameFrameworkException.
                throw new InvalidOperationException(string.Format("Already exist '{0}' in data table '{1}'.", row.Id, typeof(T).FullName));
            }
            m_Rows.Add(row.Id, row);
            m_Ordered.Add(row);
        }

        public T GetDataRow(int id)
        {
            T row;
            return m_Rows.TryGetValue(id, out row) ? row : default(T);
        }

        public T[] GetAllDataRows()
        {
            return m_Ordered.ToArray();
        }
    }
}
