/*
 * Food row keyed by a string Id; MainTaskPage reads its Name.
 */
namespace EasyExcelGenerated
{
    public class FoodConfig : EasyExcel.EERowData
    {
        public string Id;
        public string Name;
        public string VegId;
        public int[] CostVegNum;
    }
}
