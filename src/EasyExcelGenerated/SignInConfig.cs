/*
 * Sign-in row pairing an integer id with an integer reward.
 */
namespace EasyExcelGenerated
{
    public class SignInConfig : EasyExcel.EERowData
    {
        public int Id;
        public int reward;
    }
}
