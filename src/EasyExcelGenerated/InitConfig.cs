/*
 * Row pairing an equipment type number with an equipment id.
 */
namespace EasyExcelGenerated
{
    public class InitConfig : EasyExcel.EERowData
    {
        public int Id;
        public int EquipType;
        public int EquipId;
    }
}
