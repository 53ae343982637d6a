/*
 * Shop asset describing a mission, with its NPC, wait hours, availability and mission data list.
 * It also has localized chat, title and description texts.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataMission", fileName = "Mission_1.asset")]
public class ShopDataMission : AbsItemShop
{
    public NPCShowMission npcShow;
    public IndexMission itemMission;
    public int hoursWait;
    public bool Available;

    public KeyLocalizationConfig keyLocalizationChat;
    public string[] chatList
    {
        // Builds a new one-element array on every read, holding the single localized chat line.
        get { return new string[] { Localization.Get(keyLocalizationChat.ToString()) }; }
        private set { }
    }

    public KeyLocalizationConfig keyLocalizationTitle;

    public string tittle
    {
        // Looked up from localization on every read, so it follows the current language.
        get { return Localization.Get(keyLocalizationTitle.ToString()); }
        private set { }
    }

    public KeyLocalizationConfig keyLocalizationDes;
    public string description
    {
        get { return Localization.Get(keyLocalizationDes.ToString()); }
        private set { }
    }

    public List<MissionData> listData;
}
