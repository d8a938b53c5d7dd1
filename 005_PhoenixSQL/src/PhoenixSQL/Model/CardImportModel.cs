namespace PhoenixSQL.Model
{
    /// <summary>The template file the user chose, and whether it may be imported and deleted.</summary>
    public class CardImportModel
    {
        public string TempFileName { get; set; }
        public bool ISTempFileName { get; set; }
        public bool ISDeleteTempFileName { get; set; }
        public bool ISFilePathName { get; set; }
    }
}
