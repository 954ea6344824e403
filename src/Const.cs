/*
 * Shared constant table for the game. It holds resource path prefixes, integer message ids,
 * red-dot ids, keys into the GlobalConfig table, audio names resolved through MusicInfo, and tags
 * passed to AdControl.ShowPicDeal. The string values are matched against data-table IDs, so
 * changing a value breaks its lookup unless the table row changes with it.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class Const
{
    /// <summary>
    /// Folder prefixes meant to be joined to a resource name.
    /// </summary>
    public const string UI = "UI/";
    public const string DM = "DM/";
    public const string Peo = "Peo/";
    public const string Hotel = "Hotel/";
    public const string Assist = "Assist/";

    #region 协议块

    /// <summary>
    /// Integer message ids. Each value in this block is distinct and consecutive, running from 118
    /// to 136.
    /// </summary>
    public const int RandBg = 118;
    public const int RefreshAchiPage = 119;
    public const int ShowVegPlotTurnBtn = 120;
    public const int ChangeMianTask = 121;
    public const int RefreshEquipCurrPage = 122;
    public const int RefreshEquipAllPage = 123;
    public const int RefreshEquipVegNumPage = 124;
    public const int StarChange = 125;
    public const int RefreshEquipPageByType = 126;
    public const int RefreshLimitState = 127;
    public const int MoneyAdd = 128;
    public const int OpenMainTask = 129;
    public const int CloseMainTask = 130;
    public const int RedAdd = 131;
    public const int ChangeWeaHouse = 132;
    public const int ChangeCusListPage = 133;
    public const int ChangeOrder = 134;
    public const int ChangeWithdraw = 135;
    public const int ChangeShear = 136;
    #endregion

    #region 红点
    /// <summary>
    /// Red-dot ids, kept in a separate range starting at 310, away from the block above.
    /// </summary>
    public const int Red_Up = 310;
    public const int Red_DayTaskPage = 311;
    public const int Red_AchiPage = 312;

    #endregion

    /// <summary>
    /// Keys into the GlobalConfig table. StaticData.GetGlobal(key) returns that row's FloatVal
    /// array. For example, VegUpItem reads GetGlobal(UPVEG_MAX)[0] as the number of upgrades
    /// between red-dot rewards.
    /// </summary>
    public const string UnLockLevel = "UnLockLevel";
    public const string WITHDRAW_DAY_TIMES="WITHDRAW_DAY_TIMES";
    public const string RUBBISH_PRO = "RUBBISH_PRO";
    public const string RUBBISH_MAX = "RUBBISH_MAX";
    public const string CUSTOMER_CREATE = "CUSTOMER_CREATE";
    public const string STEAL_CREATE = "STEAL_CREATE";
    public const string STEAL_GET_NUM = "STEAL_GET_NUM";
    public const string STEAL_SHOW = "STEAL_SHOW";
    public const string REMOVE_STEAL = "REMOVE_STEAL";
    public const string RUBBISH_DOWN = "RUBBISH_DOWN";
    public const string MAX_WAIT = "MAX_WAIT";
    public const string WELCOME_TIME = "WELCOME_TIME";
    public const string CUSRED_PRO = "CUSRED_PRO";
    public const string RUBBISHCRE_STAR= "RUBBISHCRE_STAR";
    public const string FOODRED_TIME = "FOODRED_TIME";
    public const string VEGNOR_RATE = "VEGNOR_RATE";
    public const string UPVEG_MAX = "UPVEG_MAX";

    /// <summary>
    /// GetGlobal reads FloatVal from the fetched row directly, so every key used with it must exist
    /// as a GlobalConfig ID.
    /// </summary>
    public const string UPFOOD_MAX = "UPFOOD_MAX";

    public const string MAX_SELL = "MAX_SELL";
    public const string STAND_RED_NUM = "STAND_RED_NUM";
    public const string MAX_STAND_RED = "MAX_STAND_RED";
    public const string FOOD_TALK_ICON = "FOOD_TALK_ICON";

    /// <summary>
    /// 背景音乐 溜鸡
    /// </summary>
    public const string Background_Music = "Background_Music";
    /// <summary>
    /// 收钱
    /// </summary>
    public const string Collect = "Collect";
    /// <summary>
    /// 小钉射击
    /// </summary>
    public const string Dart_Shot = "Dart_Shot";
    /// <summary>
    /// 蛋爆炸
    /// </summary>
    public const string Egg_Bomb = "Egg_Bomb";
    /// <summary>
    /// 夹子落下
    /// </summary>
    public const string Fork_Falling = "Fork_Falling";
    /// <summary>
    /// 打击
    /// </summary>
    public const string Hit = "Hit";
    /// <summary>
    /// 付款
    /// </summary>
    public const string Pay_Success = "Pay_Success";
    /// <summary>
    /// 获得奖励
    /// </summary>
    public const string Receive_Reward = "Receive_Reward";
    /// <summary>
    /// 敲锣1
    /// </summary>
    public const string Ring_1 = "Ring_1";
    /// <summary>
    /// 敲锣2
    /// </summary>
    public const string Ring_2 = "Ring_2";
    /// <summary>
    /// 结算
    /// </summary>
    public const string Settlement = "Settlement";
    /// <summary>
    ///按键音1
    /// </summary>
    public const string Tap = "Tap";
    /// <summary>
    /// 溜鸡晕眩
    /// </summary>
    public const string Vertigo = "Vertigo";


    /// <summary>
    /// Tags handed to AdControl.ShowPicDeal. WarehoursePage passes storehouse_half when it closes.
    /// </summary>
    public const string tx_half = "tx_half";
    public const string daily_half = "daily_half";
    public const string cqg_half = "cqg_half";
    public const string dddzp_half = "dddzp_half";
    public const string cdgl_half = "cdgl_half";
    public const string xjfh_half = "xjfh_half";
    public const string dkrl_half = "dkrl_half";
    public const string task_half = "task_half";
    public const string storehouse_half = "storehouse_half";
}
