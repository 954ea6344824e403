/*
 * Row tying a vegetable id to a plant count and two float values.
 */
namespace EasyExcelGenerated
{
    public class ShearRedConfig : EasyExcel.EERowData
    {
        public int Id;
        public string VegId;
        public int PlantNum;
        public float Pro;
        public float Rew;
    }
}
