/*
 * Data-table row for a level. ParseDataRow reads its columns in a fixed order, so a change to the
 * table's column order must be matched here. The raw integer levelType is also exposed as the
 * LevelType enum.
 */
namespace Runner
{
	public class DRLevels : GameFramework.DataTable.IDataRow
	{
		public DRLevels()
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

		public int reward
		{
			get;
			protected set;
		}

		public int levelType
		{
			get;
			protected set;
		}

		public int winStars
		{
			get;
			protected set;
		}

        public string map
		{
			get;
			protected set;
		}

		public int chapter
		{
			get;
			protected set;
		}

        public int repeatReward
        {
            get;
            private set;
        }

		public void ParseDataRow(string dataRowText)
		{
			string[] splitDatas = Game.DataTableExtension.SplitDataRow(dataRowText);
			int index = 0;
			// Skips the first column; after it come Id, icon, reward, levelType, winStars, map,
			// chapter and repeatReward, and every column except icon and map must parse as an
			// integer.
			index++;
			Id = int.Parse(splitDatas[index++]);
			icon = splitDatas[index++];
			reward = int.Parse(splitDatas[index++]);
			levelType = int.Parse(splitDatas[index++]);
			winStars = int.Parse(splitDatas[index++]);
            map = splitDatas[index++];
			chapter = int.Parse(splitDatas[index++]);
            repeatReward = int.Parse(splitDatas[index++]);
		}
        public LevelType LevelType
        {
            get
            {
                // The value 1 maps to Normal and 2 maps to Loop; any other value, 0 included, also
                // falls back to Normal.
                if (levelType == 1)
                {
                    return LevelType.Normal;
                }
                else if (levelType == 2)
                {
                    return LevelType.Loop;
                }
                return LevelType.Normal;
            }
        }

		private void AvoidJIT()
		{
			new System.Collections.Generic.Dictionary<int, DRLevels>();
		}
	}
}
