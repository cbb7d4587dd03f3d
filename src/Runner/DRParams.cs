/*
 * Data-table row holding a named value. After the first column is skipped, Id is parsed as an
 * integer and Name and Value are kept as raw strings.
 */
namespace Runner
{
	public class DRParams : GameFramework.DataTable.IDataRow
	{
		public DRParams()
		{
		}

		public int Id
		{
			get;
			protected set;
		}

		public string Name
		{
			get;
			protected set;
		}

		public string Value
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
			Name = splitDatas[index++];
			Value = splitDatas[index++];
		}

		private void AvoidJIT()
		{
			new System.Collections.Generic.Dictionary<int, DRParams>();
		}
	}
}
