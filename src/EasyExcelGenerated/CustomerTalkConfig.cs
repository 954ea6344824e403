/*
 * Customer talk row holding an id, a main type and a type.
 */
namespace EasyExcelGenerated
{
    public class CustomerTalkConfig : EasyExcel.EERowData
    {
        public int Id;
        public int MainType;
        public int Type;
    }
}
