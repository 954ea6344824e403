/// <summary>提现页（内容不在此代码中）。</summary>
public class WithdrawUI : UIBase { }
