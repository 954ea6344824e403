/// <summary>
/// Enums shared across the game. EquipType and TaskType are cast straight from integer config
/// columns, so their numbers must match the tables' values.
/// </summary>
public enum AtlasType { Equip, SignInPanel, TempUI, Veg, Assist, Customer, Food, Main, Common, Fruits }
/// <summary>
/// Numbering starts at 1 because EquipConfig.EquipType values are cast directly to this enum.
/// </summary>
public enum EquipType { VegPlot1 = 1, VegPlot2 = 2, VegPlot3 = 3, VegPlot4 = 4, Table1 = 5, Warehouse = 6 }
public enum EquipPageType { EquipType, VegType, FoodType, AssistType }
public enum RedIn { Veg, NewVeg, UpVeg, UpFood, Star, Gold, Dog, Stand, Air, Food, Order }
public enum RedState { Nor, Open }
public enum RewType { Gold, Red, Star, Pig, Veg, Share }
/// <summary>
/// Propa is 1 and the rest count up from it, so Stole is 13; TaskConfig.TaskType is cast to these.
/// </summary>
public enum TaskType { Propa = 1, OnePropa, Peo, UpEquip, UpFood, UpVeg, UpAssist, GetVeg, ULFood, ULPeo, ULVeg, Mon, Stole }
public enum WeakType { None, Share, Order, MainTask, UnLockEqu, UpVeg, MainPlant }
public enum AchiType { GuestsClassCount, VegClassCount }
public enum DayTaskAndAchiType { PromotedCount, EntertainGuests }
public enum CustomerType { Normal }
public enum GuideType { Tip }
public enum RedPointType { SignIn }
public enum PageType { }
public enum DuBaiMainType { }
public enum DuBaiType { }
