/*
 * Customer row; CustomerDatailPage and MainTaskPage read its Name by Id.
 */
namespace EasyExcelGenerated
{
    public class CustomerConfig : EasyExcel.EERowData
    {
        public int Id;
        public string Name;
        public int IsNor;
        public string VegId;
    }
}
