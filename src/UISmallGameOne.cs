/// <summary>小游戏一（内容不在此代码中）。</summary>
public class UISmallGameOne : UIBase { }
