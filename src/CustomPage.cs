/// <summary>顾客页（内容不在此代码中）。</summary>
public class CustomPage : UIBase { }
