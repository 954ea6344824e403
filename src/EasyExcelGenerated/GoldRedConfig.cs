/*
 * Row pairing an integer id with a gold amount.
 */
namespace EasyExcelGenerated
{
    public class GoldRedConfig : EasyExcel.EERowData
    {
        public int Id;
        public float GoldNum;
    }
}
