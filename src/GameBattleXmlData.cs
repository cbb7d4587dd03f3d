/*
 * Holds level data and moves it to and from XML by hand through XmlReader and XmlWriter.
 * LevelXmlData writes a whole level, while ObstacleXmlData and GamePathXmlData each read and write
 * their own element, with the caller placing the reader on it. Every number goes through
 * ParseFloat or FloatText in the invariant culture, so files read the same on any locale. Reading
 * a path needs Pos sized from the Length element first.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// A level as stored in the level XML:
/// &lt;level&gt;&lt;id&gt;N&lt;/id&gt;&lt;Obstacles&gt;&lt;Obstacle id x y rz [param] [path]/&gt;...&lt;/Obstacles&gt;
/// &lt;path&gt;&lt;Length&gt;N&lt;/Length&gt;&lt;Pos x y z/&gt;...&lt;/path&gt;&lt;/level&gt;
/// </summary>
public class GameBattleXmlData
{
    public class LevelXmlData
    {
        public int LevelId;
        /// <summary>
        /// Obstacles are written in list order inside the Obstacles element.
        /// </summary>
        public List<ObstacleXmlData> ObstacleDatas = new List<ObstacleXmlData>();
        public GamePathXmlData PathData;

        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("level");
            writer.WriteElementString("id", LevelId.ToString());
            writer.WriteStartElement("Obstacles");
            foreach (var obstacle in ObstacleDatas)
                obstacle.WriteToXml(writer);
            // WriteFullEndElement keeps an explicit closing tag even when the list is empty.
            writer.WriteFullEndElement();
            // A null PathData writes no path element.
            if (PathData != null)
                PathData.WriteToXml(writer);
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// One placed obstacle: its DRObstacles id, position, z rotation, optional params (replacing
    /// the table's, comma separated) and optional path ("x,y x,y ...").
    /// </summary>
    public class ObstacleXmlData
    {
        public int Id;
        public Vector2 Position;
        public float Rotate;
        public string Param;
        /// <summary>
        /// The array starts empty rather than null, so writing needs no null check and an obstacle
        /// with no path attribute keeps zero points.
        /// </summary>
        public Vector3[] Path = new Vector3[0];

        public void ReaderToXml(XmlReader reader)
        {
            // Expects the reader on an Obstacle start element; on any other node nothing is read.
            if (reader.NodeType != XmlNodeType.Element)
                return;
            // A missing id throws, since int.Parse rejects null, while a missing x, y or rz reads
            // as 0.
            Id = int.Parse(reader.GetAttribute("id"));
            Position = new Vector2(ParseFloat(reader.GetAttribute("x")), ParseFloat(reader.GetAttribute("y")));
            Rotate = ParseFloat(reader.GetAttribute("rz"));
            Param = reader.GetAttribute("param");
            string path = reader.GetAttribute("path");
            if (!string.IsNullOrEmpty(path))
            {
                // Points are separated by spaces and coordinates by commas, so "1,2 3.5,4" gives
                // (1,2,0) and (3.5,4,0).
                string[] points = path.Split(' ');
                Path = new Vector3[points.Length];
                for (int i = 0; i < points.Length; i++)
                {
                    string[] xy = points[i].Split(',');
                    Path[i] = new Vector3(ParseFloat(xy[0]), ParseFloat(xy[1]), 0);
                }
            }
            // A non-empty element is read through its end tag, so the caller sees no second node.
            if (!reader.IsEmptyElement)
                while (reader.Read() && !(reader.NodeType == XmlNodeType.EndElement && reader.Name == "Obstacle")) { }
        }

        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("Obstacle");
            writer.WriteAttributeString("id", Id.ToString());
            writer.WriteAttributeString("x", FloatText(Position.x));
            writer.WriteAttributeString("y", FloatText(Position.y));
            writer.WriteAttributeString("rz", FloatText(Rotate));
            // An empty Param is left out, so reading it back gives null.
            if (!string.IsNullOrEmpty(Param))
                writer.WriteAttributeString("param", Param);
            // Only x and y are written, matching the reader, which sets z to 0.
            if (Path.Length > 0)
            {
                var points = new string[Path.Length];
                for (int i = 0; i < Path.Length; i++)
                    points[i] = FloatText(Path[i].x) + "," + FloatText(Path[i].y);
                writer.WriteAttributeString("path", string.Join(" ", points));
            }
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// The ball's path. Pos is made by the reader at &lt;Length&gt;; the points follow it.
    /// </summary>
    public class GamePathXmlData
    {
        public Vector3[] Pos;

        public void ReaderToXml(XmlReader reader)
        {
            // If Pos has not been allocated, the path is left unread and the reader does not move.
            if (Pos == null)
                return;
            int index = 0;
            // Reads up to the closing path tag. Pos elements beyond the array are skipped, and too
            // few leave the remaining entries as zero vectors.
            while (reader.Read() && !(reader.NodeType == XmlNodeType.EndElement && reader.Name == "path"))
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Pos" && index < Pos.Length)
                    Pos[index++] = new Vector3(ParseFloat(reader.GetAttribute("x")), ParseFloat(reader.GetAttribute("y")),
                        ParseFloat(reader.GetAttribute("z")));
            }
        }

        public void WriteToXml(XmlWriter writer)
        {
            writer.WriteStartElement("path");
            // Length is written first so that a reader can size Pos before the points arrive.
            writer.WriteElementString("Length", Pos.Length.ToString());
            foreach (var pos in Pos)
            {
                writer.WriteStartElement("Pos");
                writer.WriteAttributeString("x", FloatText(pos.x));
                writer.WriteAttributeString("y", FloatText(pos.y));
                writer.WriteAttributeString("z", FloatText(pos.z));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }

    public static float ParseFloat(string text)
    {
        // Null or empty text reads as 0 instead of throwing.
        return string.IsNullOrEmpty(text) ? 0f : float.Parse(text, CultureInfo.InvariantCulture);
    }

    static string FloatText(float value)
    {
        // The invariant culture always uses a dot as the decimal separator, matching ParseFloat.
        return value.ToString(CultureInfo.InvariantCulture);
    }
}
