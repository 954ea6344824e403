namespace EasyExcelGenerated
{
    /// <summary>
    /// Main task row: TaskPars names the target, ParsTime is the required amount, and TaskDes is
    /// the format string MainTaskPage fills.
    /// </summary>
    public class TaskConfig : EasyExcel.EERowData
    {
        public int TaskId;
        public int TaskType;
        public int TaskPars;
        public int ParsTime;
        public string TaskDes;
        public int RewType;
        public float GetRew;
    }
}
