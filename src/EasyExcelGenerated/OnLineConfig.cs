/*
 * Row holding a duration, a reward and a video reward value.
 */
namespace EasyExcelGenerated
{
    public class OnLineConfig : EasyExcel.EERowData
    {
        public int Id;
        public int duration;
        public int reward;
        public float videoReward;
    }
}
