/*
 * Assistant row: a name, plus the work and rest durations that SwitchState adds as seconds.
 */
namespace EasyExcelGenerated
{
    public class AssistantConfig : EasyExcel.EERowData
    {
        public int Id;
        public string Name;
        public int WorkTime;
        public int RestTime;
    }
}
