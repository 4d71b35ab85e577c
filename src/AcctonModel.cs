/*
 * Holds one account's name and password, its list of save slots (Data) and the int AcctonDataId;
 * DataManager reads a list of these from Accout.txt.
 */
using System.Collections.Generic;

/// <summary>
/// 账号: 三个存档
/// </summary>
public class AcctonModel
{
    public string Account;
    public string Passwode;
    public List<Data> AcctonData = new List<Data>();
    public int AcctonDataId;

    public AcctonModel()
    {
    }

    public AcctonModel(string account, string passwode)
    {
        Account = account;
        Passwode = passwode;
    }
}
