/// <summary>小游戏二（内容不在此代码中）。</summary>
public class UISmallGameTwo : UIBase { }
