namespace Game
{
    public static class DataTableExtension
    {
        /// <summary>
        /// Splits a data table row on tabs, keeping empty columns (column 0 is the blank one).
        /// </summary>
        public static string[] SplitDataRow(string dataRowText)
        {
            return dataRowText.Split('\t');
        }
    }
}
