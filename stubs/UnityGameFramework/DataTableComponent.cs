// Stand-in for UnityGameFramework.Runtime.DataTableComponent: tab-separated text tables, one row a line.
using System;
using System.Collections.Generic;
using GameFramework.DataTable;
using GameFramework.Resource;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public sealed class DataTableComponent : GameFrameworkComponent
    {
        private readonly Dictionary<Type, object> m_DataTables = new Dictionary<Type, object>();

        /// <summary>
        /// Loads the text asset, parses each line that is neither empty nor a '#' comment, then
        /// fires LoadDataTableSuccessEventArgs (or the failure) with the same name and userData.
        /// </summary>
        public void LoadDataTable<T>(string dataTableName, string dataTableAssetName, object userData) where T : IDataRow
        {
            GameEntry.GetComponent<ResourceComponent>().LoadAsset(dataTableAssetName, new LoadAssetCallbacks(
                (assetName, asset, duration, data) =>
                {
                    DataTable<T> dataTable = new DataTable<T>();
                    try
                    {
                        foreach (string line in ((TextAsset)asset).text.Split('\n'))
                        {
                            string rowText = line.TrimEnd('\r');
                            if (rowText.Trim().Length == 0 || rowText.StartsWith("#"))
                            {
                                continue;
                            }
                            dataTable.AddDataRow(rowText);
                        }
                    }
                    catch (Exception exception)
                    {
                        Fail(dataTableName, dataTableAssetName, exception.ToString(), userData);
                        return;
                    }
                    // Tables are keyed by row type alone, so a second load for the same T replaces
                    // the first one. The framework also keys tables by name.
                    m_DataTables[typeof(T)] = dataTable;
                    GameEntry.GetComponent<EventComponent>().Fire(this, new LoadDataTableSuccessEventArgs(dataTableName, userData));
                },
                (assetName, status, errorMessage, data) => Fail(dataTableName, dataTableAssetName, errorMessage, userData)));
        }

        public IDataTable<T> GetDataTable<T>() where T : IDataRow
        {
            object dataTable;
            return m_DataTables.TryGetValue(typeof(T), out dataTable) ? (IDataTable<T>)dataTable : null;
        }

        private void Fail(string dataTableName, string dataTableAssetName, string errorMessage, object userData)
        {
            GameEntry.GetComponent<EventComponent>().Fire(this, new LoadDataTableFailureEventArgs(dataTableName, dataTableAssetName, errorMessage, userData));
        }
    }
}
