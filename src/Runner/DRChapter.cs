/*
 * Data-table row for a chapter. ParseDataRow splits the row text, skips the first column, and then
 * reads Id and name in that order.
 */
namespace Runner
{
	public class DRChapter : GameFramework.DataTable.IDataRow
	{
		public DRChapter()
		{
		}

		public int Id
		{
			get;
			protected set;
		}

		public string name
		{
			get;
			private set;
		}

		public void ParseDataRow(string dataRowText)
		{
			string[] splitDatas = Game.DataTableExtension.SplitDataRow(dataRowText);
			int index = 0;
			// The first column is skipped, so the id comes from the second column.
			index++;
			Id = int.Parse(splitDatas[index++]);
			name = splitDatas[index++];
		}

		private void AvoidJIT()
		{
			new System.Collections.Generic.Dictionary<int, DRChapter>();
		}
	}
}
