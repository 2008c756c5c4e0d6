/*
 * Builds the static item catalogue from XML text held by SDKController, mapping each ItemName to
 * its ID, display name, currency amount, price and description. Initial must run before itemsInfo
 * is read, because the dictionary starts empty and is replaced as a whole.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using QuateRo;

public class ItemUnit
{
    public string displayName;
    public string itemID;
    public string description;
    public int currencyNumber;

    public double price;

    public ItemUnit(string _itemID,string _displayName,int _currencyNumber,double _price, string _description)
    {
        displayName = _displayName;
        itemID = _itemID;
        description = _description;
        currencyNumber = _currencyNumber;
        price = _price;
    }
}

public class ItemsData : MonoBehaviour
{

    public static string XML_FILE_NAME = "ItemsConfig.xml";

    //按读取配置文件的顺序顺次加入商品因此和UnityIAP配置有相关索引关系
    public static Dictionary<ItemName, ItemUnit> itemsInfo = new Dictionary<ItemName, ItemUnit>();


    /// <summary>
    /// Only builds a path; the loader reads SDKController's text asset instead.
    /// </summary>
    public static string XML_FILE_PATH
    {
        get { return Application.dataPath + "/Resources/Configs"; }
    }

    public static void Initial()
    {
        itemsInfo = ReadItemsInfoFromXML();
    }

    /// <summary>
    /// 从XML中读取出数据
    /// </summary>
    /// <returns></returns>
    private static Dictionary<ItemName, ItemUnit> ReadItemsInfoFromXML()
    {
        Dictionary<ItemName, ItemUnit> tInfo = new Dictionary<ItemName, ItemUnit>();
        XmlDocument xmldoc = new XmlDocument();
        // Turns off resolution of external resources while parsing.
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(Singleton<SDKController>.Instance.itemDataText.text);
        XmlNode xmlNode = xmldoc.SelectSingleNode("ItemsData");
        XmlNodeList xmlNodeList = xmlNode.ChildNodes;

        // Every child of the root must be an element, because foreach casts each one to
        // XmlElement.
        foreach (XmlElement xe in xmlNodeList)
        {
            // The name attribute must match an ItemName member exactly, or Enum.Parse throws.
            ItemName tName = (ItemName)System.Enum.Parse(typeof(ItemName), xe.Attributes["name"].Value);
            string tItemID = string.Empty;
            // ItemID, DisplayName and Description may be empty but must be present; CurrencyNumber
            // and Price must contain text.
            if (xe.SelectSingleNode("ItemID").FirstChild != null)
            {
                tItemID = xe.SelectSingleNode("ItemID").FirstChild.Value;
            }
            string tDisplayName = string.Empty;
            if (xe.SelectSingleNode("DisplayName").FirstChild != null)
            {
                tDisplayName = xe.SelectSingleNode("DisplayName").FirstChild.Value;
            }
            int tCurrencyNumber = int.Parse(xe.SelectSingleNode("CurrencyNumber").FirstChild.Value);
            // Invariant culture, so a price such as 0.99 parses the same on devices whose locale
            // uses a comma as the decimal mark.
            double tPrice = double.Parse( xe.SelectSingleNode("Price").FirstChild.Value, System.Globalization.CultureInfo.InvariantCulture);
            string tDescription = string.Empty;
            if (xe.SelectSingleNode("Description").FirstChild != null)
            {
                tDescription = xe.SelectSingleNode("Description").FirstChild.Value;
            }
            // Dictionary.Add throws on a repeated item name, which stops the whole load.
            tInfo.Add(tName, new ItemUnit(tItemID, tDisplayName, tCurrencyNumber, tPrice, tDescription));
        }
        return tInfo;
    }

    /// <summary>
    /// Returns the text of the last matching element that has content, or an empty string if none
    /// match.
    /// </summary>
    private string GetXMLNodeValue(XmlNodeList xmlNodeList, string nodeName)
    {
        string result = string.Empty;
        foreach (XmlElement xe in xmlNodeList)
        {
            if (xe != null && xe.FirstChild != null && xe.Name == nodeName)
            {
                result = xe.FirstChild.Value;
            }
        }
        return result;
    }

}
