/*
 * Parses a map description XML into static parallel lists with one entry per page, which the rest
 * of the game reads by position. LoadFromXML clears every list. It then appends each page
 * element's id, bitmap name, 1-based order, item and ending fields, and a three-component iBtnTo
 * vector. Finally it hands the musicManager element to the shared MapDataMusic instance.
 * GetOrderIdByPageId maps a page id to that 1-based order, so callers index the lists with the
 * result minus one.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class MapData : MonoBehaviour
{
    /// <summary>
    /// Number of page elements read; after a load, every per-page list holds this many entries.
    /// </summary>
    public static int pageLength=0;

    public static List<int> pageId = new List<int>();
    public static List<string> pageName = new List<string>();
    public static List<int> pageOrderId = new List<int>();
    public static List<Vector3> itemTo = new List<Vector3>();
    public static List<int> autoPage = new List<int>();
    public static List<bool> isDisplayItem = new List<bool>();
    public static List<int> getItem = new List<int>();
    public static List<int> lostItem = new List<int>();
    public static List<int> endingId = new List<int>();
    public static List<int> musicBoxId = new List<int>();
    public static List<int> soundId = new List<int>();
    public static int itemKnifeChangePage=0;

    public static MapDataMusic musicBox = new MapDataMusic();

    public static void LoadFromXML(string xml){
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xml);
        // pageLength comes from its own element rather than from counting pages, and the loop
        // below reads page elements up to that count.
        pageLength = int.Parse(xmlDoc.GetElementsByTagName("pageLength")[0].InnerText);
        pageId.Clear();
        pageName.Clear();
        pageOrderId.Clear();
        itemTo.Clear();
        autoPage.Clear();
        isDisplayItem.Clear();
        getItem.Clear();
        lostItem.Clear();
        endingId.Clear();
        musicBoxId.Clear();
        soundId.Clear();
        Debug.Log("pageLength="+pageLength);
        XmlDocument xmlPage = new XmlDocument();
        for(int i=1;i <= pageLength;i++){
            // Each page's markup is reloaded into its own document, so the tag lookups below
            // search only that page and take the first match (the first three for iBtnTo).
            xmlPage.LoadXml(xmlDoc.GetElementsByTagName("page")[i-1].OuterXml);
            pageId.Add(int.Parse(xmlPage.GetElementsByTagName("id")[0].InnerText));
            pageName.Add(xmlPage.GetElementsByTagName("bitmapName")[0].InnerText);
            // The order id is the page's 1-based position in the file, not its id.
            pageOrderId.Add(i);
            isDisplayItem.Add(bool.Parse(xmlPage.GetElementsByTagName("isDisplayItem")[0].InnerText));
            itemTo.Add(new Vector3(int.Parse(xmlPage.GetElementsByTagName("iBtnTo")[0].InnerText),
                int.Parse(xmlPage.GetElementsByTagName("iBtnTo")[1].InnerText),
                int.Parse(xmlPage.GetElementsByTagName("iBtnTo")[2].InnerText)));
            autoPage.Add(int.Parse(xmlPage.GetElementsByTagName("autoPage")[0].InnerText));
            getItem.Add(int.Parse(xmlPage.GetElementsByTagName("getItem")[0].InnerText));
            lostItem.Add(int.Parse(xmlPage.GetElementsByTagName("lostItem")[0].InnerText));
            endingId.Add(int.Parse(xmlPage.GetElementsByTagName("endingId")[0].InnerText));
            musicBoxId.Add(int.Parse(xmlPage.GetElementsByTagName("musicBoxId")[0].InnerText));
            soundId.Add(int.Parse(xmlPage.GetElementsByTagName("soundId")[0].InnerText));
        }
        itemKnifeChangePage = int.Parse(xmlDoc.GetElementsByTagName("itemKnifeChangePage")[0].InnerText);
        musicBox.LoadFromXML(xmlDoc.GetElementsByTagName("musicManager")[0].OuterXml);
    }

    public static int GetOrderIdByPageId(int pageId1){
        for(int i=1;i <= pageLength;i++){
            if(pageId[i-1] == pageId1){
                return pageOrderId[i-1];
            }
        }
        // An id that is not found falls back to order 1, the first page.
        return 1;
    }
}
