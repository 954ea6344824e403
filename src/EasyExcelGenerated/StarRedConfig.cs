namespace EasyExcelGenerated
{
    /// <summary>
    /// Row pairing an integer id with a star amount.
    /// </summary>
    public class StarRedConfig : EasyExcel.EERowData
    {
        public int Id;
        public float StarNum;
    }
}
