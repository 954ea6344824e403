/*
 * Sound row: a display name, its file name and its playback volume.
 */
namespace EasyExcelGenerated
{
    public class MusicInfo : EasyExcel.EERowData
    {
        public string Name;
        public string Filename;
        public float Volume;
    }
}
