/*
 * Vegetable level row keyed vegId_level; its UpPro multiplies a harvest in FlowScript.
 */
namespace EasyExcelGenerated
{
    public class UpVegConfig : EasyExcel.EERowData
    {
        public string Id;
        public float UpCostMon;
        public int UpCostVeg;
        public float UpPro;
    }
}
