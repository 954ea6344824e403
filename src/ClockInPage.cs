/// <summary>打卡页（内容不在此代码中）。</summary>
public class ClockInPage : UIBase { }
