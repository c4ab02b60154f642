namespace TableConfig
{
    /// <summary>
    /// Where the table files are, under Resources.
    /// </summary>
    public static class TablePath
    {
        public const string FOLDER = "Table/";
    }
}
