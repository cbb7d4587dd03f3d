/*
 * Data-table row for a skin. ParseDataRow skips the first column and reads Id, icon, price and
 * name in that order; Id and price must parse as integers.
 */
namespace Runner
{
	public class DRSkin : GameFramework.DataTable.IDataRow
	{
		public DRSkin()
		{
		}

		public int Id
		{
			get;
			protected set;
		}

		public string icon
		{
			get;
			protected set;
		}

		public int price
		{
			get;
			protected set;
		}

		public string name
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
			icon = splitDatas[index++];
			price = int.Parse(splitDatas[index++]);
			name = splitDatas[index++];
		}

		private void AvoidJIT()
		{
			new System.Collections.Generic.Dictionary<int, DRSkin>();
		}
	}
}
