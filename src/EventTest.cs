/// <summary>活动测试页（内容不在此代码中）。</summary>
public class EventTest : UIBase { }
