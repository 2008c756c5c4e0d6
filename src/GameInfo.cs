/*
 * Data holders. LitJson fills PushGameInfo by matching its field names to JSON keys, and Language
 * copies the id, name and description into IconAndUrlFromServer.
 */
using UnityEngine;
using LitJson;



public class PushGameInfo
{
    public string platformVersion;
    public int percent;
    public string platformId;
    public string platformUrl;
    public string iconUrl512;
    public string iconUrl100;
    public string iconUrl60;
    public string trackName;
    //description
    public string description;
}


public class IconAndUrlFromServer
{
    public string gameId;
    //描述
    public string description;
    public string trackName;
}
