/*
 * Reads and writes battle level data as XML. Reading walks a forward-only XmlReader over the whole
 * document and builds one LevelXmlData per level element, with its id, obstacle list and path;
 * LoadXml and ReadLevelXmlDatas are two entry points to the same parser, one from a file path and
 * one from a Unity TextAsset. Saving reads the existing file, inserts or replaces the level by id,
 * sorts by id and rewrites the file in full through ReplaceXml. Each reader has a null
 * XmlResolver, so external resources are not resolved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class GameBattleXmlController
{
    /// <summary>
    /// 解析xml数据，返回一个关卡的数据
    /// </summary>
    /// <param name="xmlReadpath">xml数据文件路径，必须是存在的，在读取前确保文件存在</param>
    /// <param name="levelId">关卡的ID</param>
    /// <returns>返回一个关卡的数据</returns>
    public GameBattleXmlData.LevelXmlData LoadXml(string xmlReadpath, int levelId)
    {
        List<GameBattleXmlData.LevelXmlData> levelDatas = null;
        using XmlReader xmlReader = new XmlTextReader(xmlReadpath) { XmlResolver = null };
        // Every level in the file is parsed though only one is returned; with duplicate ids the
        // first in file order wins, and null means no match.
        levelDatas = ReadAllGameLevelXmlData(xmlReader);
        xmlReader.Close();
        for (int i = 0; i < levelDatas.Count; i++)
        {
            if (levelDatas[i].LevelId == levelId)
                return levelDatas[i];
        }

        return null;
    }

    public List<GameBattleXmlData.LevelXmlData> ReadLevelXmlDatas(TextAsset textAsset)
    {
        // Parses the TextAsset's text in memory, with no file access.
        XmlReader xmlReader = new XmlTextReader(new StringReader(textAsset.text)) { XmlResolver = null };
        return ReadAllGameLevelXmlData(xmlReader);
    }

    public List<GameBattleXmlData.LevelXmlData> ReadAllGameLevelXmlData(XmlReader xmlReader)
    {
        List<GameBattleXmlData.LevelXmlData> levelDatas = new List<GameBattleXmlData.LevelXmlData>();
        // Names are compared through xmlReader.Name, which is the same on a start and an end tag,
        // so each nested loop stops on the closing tag of its own element; whitespace nodes have
        // an empty name and are passed over.
        while (xmlReader.Read())
        {
            // A level is added only when its closing tag is reached, so a level cut off by the end
            // of input is lost.
            if (xmlReader.Name == "level")
            {
                GameBattleXmlData.LevelXmlData dataLevel = new GameBattleXmlData.LevelXmlData();
                while (xmlReader.Read())
                {
                    // int.Parse throws FormatException on a non-integer id, which ends the whole
                    // read.
                    if (xmlReader.Name == "id")
                        dataLevel.LevelId = int.Parse(xmlReader.ReadString());
                    else if (xmlReader.Name == "Obstacles")
                    {
                        // A fresh list for each Obstacles element, attached to the level only when
                        // the closing Obstacles tag is met; each Obstacle node is filled by
                        // ObstacleXmlData.ReaderToXml from the reader's current position.
                        List<GameBattleXmlData.ObstacleXmlData> xmlDatas =
                            new List<GameBattleXmlData.ObstacleXmlData>();
                        while (xmlReader.Read())
                        {
                            if (xmlReader.Name == "Obstacle")
                            {
                                GameBattleXmlData.ObstacleXmlData xmlData = new GameBattleXmlData.ObstacleXmlData();
                                xmlData.ReaderToXml(xmlReader);
                                xmlDatas.Add(xmlData);
                            }

                            if (xmlReader.Name == "Obstacles")
                            {
                                dataLevel.ObstacleDatas = xmlDatas;
                                break;
                            }
                        }
                    }
                    else if (xmlReader.Name == "path")
                    {
                        // Each pass makes a new GamePathXmlData and lets ReaderToXml read from the
                        // current node; the object stored on the level is the one made in the pass
                        // that meets the closing path tag.
                        while (xmlReader.Read())
                        {
                            GameBattleXmlData.GamePathXmlData pathData = new GameBattleXmlData.GamePathXmlData();
                            if (xmlReader.Name == "Length")
                            {
                                pathData.Pos = new Vector3[int.Parse(xmlReader.ReadString())];
                            }

                            pathData.ReaderToXml(xmlReader);
                            if (xmlReader.Name == "path")
                            {
                                dataLevel.PathData = pathData;
                                break;
                            }
                        }
                    }
                    else if (xmlReader.Name == "level")
                    {
                        levelDatas.Add(dataLevel);
                        break;
                    }
                }
            }
        }

        return levelDatas;
    }

    /// <summary>
    /// 关卡编辑器
    /// 保存 datas中存储的关卡数据到xml文件中，存储时，指定文件存储路径savePath以及
    /// 要保存的关卡数据datas
    /// 保存时，是将关卡数据填保存到原文件中，为了不覆盖之前的数据，此方去会先读取文件中的数据
    /// 将存储好的关卡数据添加到所有的编辑的关卡数据中保存到文件中去
    /// </summary>
    /// <param name="savePath">将数据存储到此路径下的文件中</param>
    /// <param name="levelData">要保存的关卡数据，此文件中的数据会追加或者覆盖到指定文件</param>
    /// <returns>保存成功则返回true，否则返回false</returns>
    public bool SaveXml(string savePath, GameBattleXmlData.LevelXmlData levelData)
    {
        List<GameBattleXmlData.LevelXmlData> levelDatas = null;
        // A missing file starts from an empty list; a file that exists but fails to parse throws
        // out of this method, since only ReplaceXml catches exceptions.
        if (File.Exists(savePath))
        {
            using XmlReader xmlReader = new XmlTextReader(savePath) { XmlResolver = null };
            levelDatas = ReadAllGameLevelXmlData(xmlReader);
            xmlReader.Close();
        }

        if (levelDatas == null)
        {
            levelDatas = new List<GameBattleXmlData.LevelXmlData>();
        }

        //插入或者 修改之前存储在xml中的已经编辑好的关卡数据
        bool isInsertNewLevelData = true;
        // Every stored level with the same id is replaced, as the loop does not stop at the first
        // match. Example: file ids 1 and 3, saving 2 appends it to give 1, 3, 2, which the sort
        // turns into 1, 2, 3.
        for (int i = 0; i < levelDatas.Count; i++)
        {
            if (levelDatas[i].LevelId == levelData.LevelId)
            {
                //si xiugai
                levelDatas[i] = levelData;
                isInsertNewLevelData = false;
            }
        }

        if (isInsertNewLevelData)
            levelDatas.Add(levelData);

        //经关卡ID排序
        levelDatas.Sort(CompareLevels);
        return ReplaceXml(savePath, levelDatas);
    }

    /// <summary>
    /// Writes all levels under one root element; any exception gives false. The document is made
    /// in memory first, so a failure while making it leaves the file as it was.
    /// </summary>
    public bool ReplaceXml(string savePath, List<GameBattleXmlData.LevelXmlData> datas)
    {
        try
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineOnAttributes = true;
            // Output goes to memory first; Flush and Close below must run before ToArray, or
            // buffered XML would be missing from the bytes written.
            MemoryStream stream = new MemoryStream();
            XmlWriter xmlWriter = XmlWriter.Create(stream, settings);
            xmlWriter.WriteStartElement("root");
            for (int i = 0; i < datas.Count; i++)
            {
                datas[i].WriteToXml(xmlWriter);
            }

            xmlWriter.WriteEndElement();
            xmlWriter.Flush();
            xmlWriter.Close();
            // Overwrites the whole file; an empty list writes only the root element.
            File.WriteAllBytes(savePath, stream.ToArray());
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private int CompareLevels(GameBattleXmlData.LevelXmlData x, GameBattleXmlData.LevelXmlData y)
    {
        // Ascending by LevelId: comparing 3 with 1 gives 2, so level 3 sorts after level 1;
        // List.Sort is not stable, so equal ids may swap places.
        return x.LevelId - y.LevelId;
    }
}
