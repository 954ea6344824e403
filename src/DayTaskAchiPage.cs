/// <summary>每日任务和成就页（内容不在此代码中）。</summary>
public class DayTaskAchiPage : UIBase { }
