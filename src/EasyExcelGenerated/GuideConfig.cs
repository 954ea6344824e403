/*
 * Tutorial row holding one step's text under an integer id.
 */
namespace EasyExcelGenerated
{
    public class GuideConfig : EasyExcel.EERowData
    {
        public int Id;
        public string Text;
    }
}
