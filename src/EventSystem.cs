/*
 * Global event bus keyed by int. Register chains handlers onto one multicast delegate per id, and
 * Broadcast calls that delegate with one argument. The constant classes and the enum below only
 * name ids; EventType.ShearChange and EventEnum.HelpVegCut both equal Const.ChangeShear, so the
 * two names reach the same listeners.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 按 int 编号的广播：同一编号的所有监听都收到参数
/// </summary>
public class EventSystem
{
    public static class EventType
    {
        public const int ShearChange = Const.ChangeShear;
    }

    private static Dictionary<int, Action<object>> eventDic = new Dictionary<int, Action<object>>();

    public static void Register(int id, Action<object> handler)
    {
        eventDic.TryGetValue(id, out Action<object> old);
        // A missing id leaves old null, and null plus a delegate is just that delegate, so the
        // first registration needs no special case.
        eventDic[id] = old + handler;
    }

    public static void Broadcast(int id, object arg = null)
    {
        // An id with no listeners is ignored without error.
        if (eventDic.TryGetValue(id, out Action<object> handler)) handler(arg);
    }
}

public enum EventId
{
    RefreshEquipVegNumPage = Const.RefreshEquipVegNumPage,
    RefreshEquipPageByType = Const.RefreshEquipPageByType,
}

public static class EventID
{
    public const int starAdd = Const.StarChange;
    public const int goldAdd = Const.MoneyAdd;
    public const int redAdd = Const.RedAdd;
}

public static class EventEnum
{
    public const int VegClick = 200;
    public const int HelpVegCut = Const.ChangeShear;
    public const int ReFInitTaskPage = 201;
}
