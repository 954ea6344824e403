/*
 * Named global row holding an array of float values under a string ID.
 */
namespace EasyExcelGenerated
{
    public class GlobalConfig : EasyExcel.EERowData
    {
        public string ID;
        public float[] FloatVal;
    }
}
