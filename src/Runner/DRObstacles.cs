/*
 * Data-table row for an obstacle. ParseDataRow skips the first column, then reads the integer Id
 * and Type and keeps Param and Prefab as raw strings.
 */
using System;
using System.Collections.Generic;
using GameFramework.DataTable;
using UnityGameFramework.Runtime;

namespace Runner
{
	public class DRObstacles : GameFramework.DataTable.IDataRow
	{
		public DRObstacles()
		{
		}

        public int Id
        {
            get;
            protected set;
        }

        public int Type
        {
            get;
            protected set;
        }

        public string Param
        {
            get;
            protected set;
        }

        public string Prefab
        {
            get;
            protected set;
        }

		public void ParseDataRow(string dataRowText)
		{
			string[] splitDatas = Game.DataTableExtension.SplitDataRow(dataRowText);
			int index = 0;
			index++;
			Id = int.Parse(splitDatas[index++]);
			Type = int.Parse(splitDatas[index++]);
			// Param is kept as unparsed text.
			Param = splitDatas[index++];
			Prefab = splitDatas[index++];
		}

		private void AvoidJIT()
		{
			new Dictionary<int, DRObstacles>();
		}
	}
}
