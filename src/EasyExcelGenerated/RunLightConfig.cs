/*
 * Wheel slot row: LightItem shows Num in yuan unless Type is 0.
 */
namespace EasyExcelGenerated
{
    public class RunLightConfig : EasyExcel.EERowData
    {
        public int Id;
        public string Key;
        public int Type;
        public float Num;
    }
}
