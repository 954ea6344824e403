namespace EasyExcelGenerated
{
    /// <summary>
    /// Vegetable row. LockCondition is the coin price LockTipPage shows for unlocking, and
    /// ReceiveGood is the base amount that one harvest adds.
    /// </summary>
    public class VegConfig : EasyExcel.EERowData
    {
        public string Id;
        public string Name;
        public int IsNor;
        public int Order;
        public float LockCondition;
        public float PlantCost;
        public float ReceiveGood;
        public float GrowTime;
        public string VegIcon_img;
        public string LastImg;
    }
}
