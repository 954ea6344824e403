/*
 * Equipment row; UpPar[0] is the price LockTipPage charges to extend a plot.
 */
namespace EasyExcelGenerated
{
    public class EquipConfig : EasyExcel.EERowData
    {
        public int Id;
        public int EquipType;
        public string Name;
        public float[] UpPar;
    }
}
