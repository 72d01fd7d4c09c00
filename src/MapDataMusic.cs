/*
 * Builds volume and pan tables for each music box, over 14 fixed channels, from a musicManager XML
 * fragment. Index 0 of volume, pan and musicInfoId is a silent entry of zeros, and box i from the
 * file lands at index i, so a musicBoxId of 0 selects silence. Each box names one channel id, or
 * two when channelNum exceeds 1, with their levels; every other channel stays at 0.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

public class MapDataMusic
{
    public int musicBoxNum;

    /// <summary>
    /// Each array has 14 slots, and slot j-1 holds channel j.
    /// </summary>
    public List<float[]> volume = new List<float[]>();
    public List<float[]> pan = new List<float[]>();
    public List<int> musicInfoId = new List<int>();

    public void LoadFromXML(string xml){
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        this.volume.Clear();
        this.pan.Clear();
        this.musicInfoId.Clear();
        xmlDoc.LoadXml(xml);
        XmlDocument xmlMusicBox = new XmlDocument();
        musicBoxNum = int.Parse(xmlDoc.GetElementsByTagName("musicBoxNum")[0].InnerText);
        this.volume.Add(new float[14]);
        this.pan.Add(new float[14]);
        for(int j=1;j <= 14;j++){
            this.volume[0][j-1] = 0;
            this.pan[0][j-1] = 0;
        }
        this.musicInfoId.Add(0);
        for(int i=1;i <= musicBoxNum;i++){
            xmlMusicBox.LoadXml(xmlDoc.GetElementsByTagName("musicBox")[i-1].OuterXml);
            int channelNum = int.Parse(xmlMusicBox.GetElementsByTagName("channelNum")[0].InnerText);
            int musicId1 = int.Parse(xmlMusicBox.GetElementsByTagName("musicId")[0].InnerText);
            float volume1 = float.Parse(xmlMusicBox.GetElementsByTagName("volume")[0].InnerText, CultureInfo.InvariantCulture);
            float pan1 = float.Parse(xmlMusicBox.GetElementsByTagName("pan")[0].InnerText, CultureInfo.InvariantCulture);
            int musicId2;
            float volume2;
            float pan2;
            // The second channel defaults to id 0, which matches no slot from 1 to 14, so a
            // single-channel box sets only one slot.
            if(channelNum>1){
                musicId2 = int.Parse(xmlMusicBox.GetElementsByTagName("musicId")[1].InnerText);
                volume2 = float.Parse(xmlMusicBox.GetElementsByTagName("volume")[1].InnerText, CultureInfo.InvariantCulture);
                pan2 = float.Parse(xmlMusicBox.GetElementsByTagName("pan")[1].InnerText, CultureInfo.InvariantCulture);
            }else{
                musicId2 = 0;
                volume2 = 0;
                pan2 = 0;
            }
            this.volume.Add(new float[14]);
            this.pan.Add(new float[14]);
            for(int j=1;j <= 14;j++){
                this.volume[i][j-1] = 0;
                this.pan[i][j-1] = 0;
                // Example: musicId1=3 and volume1=0.8 give volume[i][2]=0.8; if both ids are
                // equal, the second pair overwrites the first.
                if(j == musicId1){
                    this.volume[i][j-1] = volume1;
                    this.pan[i][j-1] = pan1;
                }
                if(j == musicId2){
                    this.volume[i][j-1] = volume2;
                    this.pan[i][j-1] = pan2;
                }
            }
            // Only the first musicInfoId element is read; SoundManager treats 0 as having no
            // caption.
            this.musicInfoId.Add(int.Parse(xmlMusicBox.GetElementsByTagName("musicInfoId")[0].InnerText));
        }
    }
}
