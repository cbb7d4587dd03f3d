/*
 * Tracks which skins are owned and which one is in use. InitSkin loads Data_Skin once and parses
 * its comma-separated Skin string into the skinIds list. Buying a skin and choosing one change
 * only memory. Save joins the list back into the string and writes Data_Skin, so InitSkin must run
 * before the other members.
 */
using System.Collections.Generic;
using Runner;
using UnityEngine;
using System.Text;

namespace Game
{
    public static partial class Logic
    {
        /// <summary>
        /// 管理皮肤
        /// </summary>
        public static class Skin
        {
            static Data_Skin dataSkin;
            static List<int> skinIds = new List<int>();
            static bool isInit = false;
            /// <summary>
            /// Reads the loaded Data_Skin, so it throws if InitSkin has not run or the save
            /// returned null.
            /// </summary>
            public static int CurrentSkin { get { return dataSkin.UsedSkin; }  }

            public static void UsedSkin(int skin)
            {
                dataSkin.UsedSkin = skin;
            }

            /// <summary>
            /// 检查皮肤是否购买
            /// </summary>
            /// <param name="skin"></param>
            /// <returns></returns>
            public static bool CheckSkinIsBuy(int skin)
            {
                // A skin counts as bought when its id appears in the list parsed from save data or
                // added by BuySkin.
                return skinIds.IndexOf(skin) > -1;
            }

            public static void BuySkin(int skinId)
            {
                int index = skinIds.IndexOf(skinId);
                // Ids already in the list are skipped, so the list holds each skin once and the
                // saved string has no repeats.
                if (index < 0)
                {
                    skinIds.Add(skinId);
                }
            }

            public static void InitSkin()
            {
                if (!isInit)
                {
                    dataSkin = GameSaveData.Instance.GetSkin();
                    // With no saved Data_Skin, parsing is skipped and the list stays empty, but
                    // dataSkin stays null.
                    if (dataSkin != null)
                    {
                        string[] skins = dataSkin.Skin.Split(',');
                        for (int i = 0; i < skins.Length; i++)
                        {
                            // Each comma-separated piece must be an integer. An empty Skin string
                            // splits into one empty element, which int.Parse rejects with a
                            // FormatException.
                            skinIds.Add(int.Parse(skins[i]));
                        }
                    }
                  
                    isInit = true;
                }
            }

            public static void Save()
            {
                if (isInit)
                {
                    StringBuilder sb = new StringBuilder();
                    // The loop places a comma only between ids: [1, 3, 5] becomes "1,3,5", and an
                    // empty list becomes "".
                    for (int i = 0; i < skinIds.Count; i++)
                    {
                        sb.Append(skinIds[i]);
                        if (i < skinIds.Count-1)
                        {
                            sb.Append(",");
                        }
                    }
                    dataSkin.Skin = sb.ToString();
                    GameSaveData.Instance.SaveSkin(dataSkin);
                }
            }


        }
    }
}
