/*
 * Order row holding arrays of vegetable ids, vegetable counts and powers.
 */
namespace EasyExcelGenerated
{
    public class OrderConfig : EasyExcel.EERowData
    {
        public int Id;
        public string[] VegId;
        public int[] VegNum;
        public int[] Power;
    }
}
