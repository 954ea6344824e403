/*
 * Stores the logged-in profile (name, icon, user id and login flag) in one static LoadData. ForChu
 * replaces it with LoadData.dat when that loads, and Save writes it back.
 */
using BayatGames.SaveGamePro;
using UnityEngine;

/// <summary>
/// Holds the WeChat profile, saved to LoadData.dat.
/// </summary>
public class LoadCtro : CSingleton<LoadCtro>
{
    public static LoadData loadData = new LoadData();

    public void ForChu()
    {
        LoadData forChuData = SaveGame.Load<LoadData>("LoadData.dat");
        if (forChuData != null)
        {
            loadData = forChuData;
        }
    }

    public static void Save()
    {
        SaveGame.Save<LoadData>("LoadData.dat", loadData);
    }
}

public class LoadData
{
    /// <summary>
    /// The name starts as an empty string, not null, before any login.
    /// </summary>
    public string name = "";
    public Sprite icon;
    public string userId;
    public bool isLogin;
}
