/*
 * Loads level and mission data from XML text assets under Resources, and saves or loads the player
 * profile as a binary file. LoadConfig reads the project config once, filling StaticInfo.LevelList
 * (level index to file name) and StaticInfo.MissionList. LoadLevelFile looks an index up in that
 * list and passes the file name to LoadLevelXml, which walks the level document and hands sections
 * to the road, item, trap, mission and random-setting readers, all writing into one LevelModel.
 * LoadProfile and SaveProfile share one file path and StaticInfo.Profile, and reading goes through
 * ProfileBinder, which limits which types the binary formatter may build.
 */
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using System;
using System.Globalization;

public static class FileOperation {

    /// <summary>
    /// Folder prefix inside Resources for level files; LoadLevelFile joins it with the file name
    /// from the config, so "Level3" becomes "XML/Level3".
    /// </summary>
    private const string dir = "XML/";

    /// <summary>
    /// Save file location used by both LoadProfile and SaveProfile; it sits in Unity's persistent
    /// data folder, not among the build's assets.
    /// </summary>
    private static string ProfilePath = Application.persistentDataPath + "/Profile.save";


    #region Config
    /// <summary>
    /// 关卡,等配置
    /// </summary>
    public static void LoadConfig()
    {
        // Both shared collections are created on demand so the Add calls in GetScenesXml never
        // meet null.
        if (StaticInfo.LevelList == null)
        {
            StaticInfo.LevelList = new Dictionary<int, string>();
            
        }
        if (StaticInfo.MissionList == null)
        {
            StaticInfo.MissionList = new List<MissionDescription>();
        }

        // The config is parsed only while the level list is empty, so repeated calls do not add
        // the same levels twice.
        if (StaticInfo.LevelList.Count == 0)
        {   
            // Resources.Load takes a path relative to a Resources folder, without extension, and
            // the asset's raw bytes are parsed as XML.
            byte[] buffer = GetDataBytes("XML/Config");
            XmlDocument doc = new XmlDocument();
            MemoryStream ms = new MemoryStream(buffer);
            doc.Load(XmlReader.Create(ms));
            ms.Close();
            
            // Each child of the Project root describes one level and is handed to GetScenesXml.
            XmlNode root = doc.SelectSingleNode("/Project");

            XmlNodeList nodes = root.ChildNodes;
            foreach (XmlNode xn in nodes)
            {
               GetScenesXml(xn);
            }
            
        }

        
    }

    /// <summary>
    /// 加载关卡配置文件
    /// </summary>
    /// <param name="index">传入关卡索引,对应配置文件里的场景配置</param>
    public static LevelModel LoadLevelFile(int index)
    {
        // Only a null list triggers loading the config here; a list that exists but is empty is
        // not reloaded, and the lookup below then returns null.
        if (StaticInfo.LevelList == null)
        {
            StaticInfo.LevelList = new Dictionary<int, string>();
            LoadConfig();
        }

        // An unknown index gives null rather than an exception, so callers must check the result.
        if (StaticInfo.LevelList.ContainsKey(index))
        {
            string path = dir + StaticInfo.LevelList[index];
            return LoadLevelXml(path);
        }
        return null;
    }

    /// <summary>
    /// 加载场景配置
    /// </summary>
    private static void GetScenesXml(XmlNode xn)
    {
        if (xn == null)
            return;

        // Without an Index element the level is registered under key 0, and without FileName under
        // an empty name.
        int sceneIndex = 0;
        string scenesFileName = string.Empty;
        MissionDescription description = new MissionDescription();
        // Child elements are matched by exact, untrimmed name; unknown ones are skipped and a
        // repeated one overwrites the earlier value.
        foreach (XmlNode node in xn.ChildNodes)
        {
            switch (node.Name)
            {
                case "FileName":
                    scenesFileName = node.InnerText.Trim();
                    break;
                case "Index":
                    sceneIndex = int.Parse(node.InnerText.Trim());
                    description.Index = sceneIndex;
                    break;
                case "LevelTip":
                    description.LevelTip = int.Parse(node.InnerText);
                    break;
                case "Mission1":
                    description.Mission1ID = int.Parse(node.InnerText.Trim());
                        // Mission entries need a Value attribute; if it is absent the indexer
                        // yields null and reading Value throws.
                        description.Mission1Value = int.Parse(node.Attributes["Value"].Value);
                    break;
                case "Mission2":
                    description.Mission2ID = int.Parse(node.InnerText.Trim());
                    description.Mission2Value = int.Parse(node.Attributes["Value"].Value);
                    break;
            }
        }
        // The description is added before the dictionary entry, so a duplicate Index, which makes
        // Dictionary.Add throw, still leaves its description in MissionList. Example:
        // <Index>3</Index> with <FileName>Level3</FileName> stores LevelList[3] = "Level3".
        StaticInfo.MissionList.Add(description);
        StaticInfo.LevelList.Add(sceneIndex, scenesFileName);
    }


    #region 加载关卡文件


    /// <summary>
    /// Parses one level document whose root is Level into a new LevelModel; elements not named in
    /// the switch fall to default and are ignored, and fields whose elements are absent keep
    /// LevelModel's own defaults.
    /// </summary>
    private static LevelModel LoadLevelXml(string path)
    {
        if (string.IsNullOrEmpty(path))
            return null;

        byte[] buffer = GetDataBytes(path);
        XmlDocument doc = new XmlDocument();
        MemoryStream ms = new MemoryStream(buffer);
        doc.Load(XmlReader.Create(ms));
        ms.Close();

        XmlNode root = doc.SelectSingleNode("/Level");

        LevelModel level = new LevelModel();
        foreach (XmlNode xn in root.ChildNodes)
        {
            // Element names are trimmed before matching here, unlike in the config reader.
            switch (xn.Name.Trim())
            {
                case "FileName":
                    level.FileName = xn.InnerText.Trim();
                    break;
                case "Index":
                    // Index is kept as the raw trimmed text, not parsed as a number.
                    level.Index = xn.InnerText.Trim();
                    break;
                case "ScenesIndex":
                    level.ScenesIndex = int.Parse(xn.InnerText.Trim());
                    break;
                case "Roads":
                    // Convert.ToBoolean accepts "true" or "false" in any letter case; any other
                    // text throws FormatException.
                    level.IsRandom = Convert.ToBoolean(xn.Attributes["IsRandom"].Value.Trim());
                    level.Roads = LoadRoadXml(xn);
                    break;
                case "RandomTraps":
                    level.RandomTrap = Convert.ToBoolean(xn.Attributes["Enable"].Value);
                    // Decimals in the level files use a point, whatever the device's culture.
                    level.RandomTrapProbability = float.Parse(xn.Attributes["Probability"].Value, CultureInfo.InvariantCulture);
                    level.RandomTrapDistance = float.Parse(xn.Attributes["Distance"].Value, CultureInfo.InvariantCulture);
                    // Every child of RandomTraps contributes its trimmed text as one file name, in
                    // document order.
                    level.RandomTrapFile = LoadTrapFiles(xn);
                    break;
                // LongJuanFeng takes its flag from the element text and needs all five float
                // attributes; a missing one throws.
                case "LongJuanFeng":
                    level.LongJuanFeng = Convert.ToBoolean(xn.InnerText.Trim());
                    level.FengMax = float.Parse(xn.Attributes["Max"].Value, CultureInfo.InvariantCulture);
                    level.FengOffset = float.Parse(xn.Attributes["Offset"].Value, CultureInfo.InvariantCulture);
                    level.Close1 = float.Parse(xn.Attributes["Close1"].Value, CultureInfo.InvariantCulture);
                    level.Close2 = float.Parse(xn.Attributes["Close2"].Value, CultureInfo.InvariantCulture);
                    level.CloseDown = float.Parse(xn.Attributes["CloseDown"].Value, CultureInfo.InvariantCulture);
                    break;
                case "IsBird":
                    level.IsBird = Convert.ToBoolean(xn.InnerText.Trim());
                    break;
                case "StartType":
                    level.StartType = int.Parse(xn.InnerText.Trim());
                    break;
                case "Missions":
                    LoadMissionXml(xn, level);
                    break;
                case "RandomSetting":
                    LoadRandomSetting(xn, level);
                    break;
                default:
                    break;
            }
        }
        return level;
    }

    /// <summary>
    /// Copies the numeric settings of the RandomSetting section into the level, each child holding
    /// one integer or invariant-culture float depending on the field; unknown children are ignored.
    /// </summary>
    private static void LoadRandomSetting(XmlNode xn,LevelModel lv)
    {
        foreach (XmlNode node in xn.ChildNodes)
        {
            switch (node.Name.Trim())
            {
                case "DanStart":
                    lv.DanStart = int.Parse(node.InnerText.Trim());
                    break;
                case "LevelLength":
                    lv.LevelLength = int.Parse(node.InnerText.Trim());
                    break;
                case "TrapUp":
                    lv.TrapUp = float.Parse(node.InnerText.Trim(), CultureInfo.InvariantCulture);
                    break;
                case "DanUp":
                    lv.DanUp = float.Parse(node.InnerText.Trim(), CultureInfo.InvariantCulture);
                    break;
                case "GoldRoad":
                    lv.GoldRoad = int.Parse(node.InnerText.Trim());
                    break;
                case "GoldLength":
                    lv.GoldLength = int.Parse(node.InnerText.Trim());
                    break;
                case "MaxStraight":
                    lv.MaxStraight = int.Parse(node.InnerText.Trim());
                    break;
                case "MaxSlope":
                    lv.MaxSlope = int.Parse(node.InnerText.Trim());
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 随即路径关卡文件数据
    /// </summary>
    private static List<string> LoadTrapFiles(XmlNode xn)
    {
        // An empty RandomTraps element yields an empty list, not null.
        List<string> list = new List<string>();
        foreach (XmlNode node in xn.ChildNodes)
        {
            list.Add(node.InnerText.Trim());
        }
        return list;
    }
    /// <summary>
    /// 随即任务数据
    /// </summary>
    private static void LoadMissionXml(XmlNode xn,LevelModel lv)
    {
        // Unlike the config's mission entries, the level's Mission1 and Mission2 also require a
        // Gift attribute. LevelTip is parsed untrimmed, which works because int.Parse allows
        // surrounding whitespace by default.
        foreach (XmlNode node in xn.ChildNodes)
        {
            switch (node.Name)
            {
                case "LevelTip":
                    lv.LevelTip = int.Parse(node.InnerText);
                    break;
                case "Mission1":
                    lv.Mission1Index = int.Parse(node.InnerText.Trim());
                    lv.Mission1Value = int.Parse(node.Attributes["Value"].Value);
                    lv.Mission1Gift = int.Parse(node.Attributes["Gift"].Value);
                    break;
                case "Mission2":
                    lv.Mission2Index = int.Parse(node.InnerText.Trim());
                    lv.Mission2Value = int.Parse(node.Attributes["Value"].Value);
                    lv.Mission2Gift = int.Parse(node.Attributes["Gift"].Value);
                    break;
                case "CoinsCount":
                    lv.CoinCount = int.Parse(node.InnerText.Trim());
                    break;
            }
        }
    }

    /// <summary>
    /// 路面数据
    /// </summary>
    private static List<RoadModel> LoadRoadXml(XmlNode xn)
    {
        List<RoadModel> list = new List<RoadModel>();
        // Each child of Roads, whatever its element name, becomes one RoadModel, so the list keeps
        // the document order of the road entries.
        foreach (XmlNode node in xn.ChildNodes)
        {
            RoadModel road = new RoadModel();
            foreach (XmlNode n in node.ChildNodes)
            {
                switch (n.Name.Trim())
                {
                    case "Name":
                        road.FileName = n.InnerText.Trim();
                        break;
                    case "RoadType":
                        road.RoadType = int.Parse(n.InnerText.Trim());
                        break;
                    case "IsSafe":
                        road.IsSafe = Convert.ToBoolean(n.InnerText.Trim());
                        break;
                    case "Trap":
                        road.EventName = n.InnerText.Trim();
                        break;
                    case "IsStartPos":
                        road.IsStartPos = Convert.ToBoolean(n.InnerText.Trim());
                        break;
                    case "IsEndPos":
                        road.IsEndPos = Convert.ToBoolean(n.InnerText.Trim());
                        break;
                    case "TDistance":
                        road.TrapDistance = float.Parse(n.InnerText.Trim(), CultureInfo.InvariantCulture);
                        break;
                    case "RDistance":
                        road.RTrapDistance = float.Parse(n.InnerText.Trim(), CultureInfo.InvariantCulture);
                        break;
                    case "UFO":
                        road.UFO = Convert.ToBoolean(n.InnerText.Trim());
                        // The UFO flag comes from the element text and its distance from a
                        // required Distance attribute.
                        road.UFODistance = float.Parse(n.Attributes["Distance"].Value, CultureInfo.InvariantCulture);
                        break;
                    case "Fly":
                        road.Fly = Convert.ToBoolean(n.InnerText.Trim());
                        break;
                    case "OutScenes":
                        road.OutScenes = n.InnerText.Trim();
                        break;
                    case "BirdEvent":
                        road.BirdEvent = n.InnerText.Trim();
                        // BirdEvent needs Yard, NoText and BirdSlow attributes; a missing one
                        // makes the attribute access throw.
                        road.BirdYard = int.Parse(n.Attributes["Yard"].Value);
                        road.NoText = Convert.ToBoolean(n.Attributes["NoText"].Value);
                        road.BirdSlow = Convert.ToBoolean(n.Attributes["BirdSlow"].Value);
                        break;
                    case "Evaluate":
                        road.Evaluate = int.Parse(n.InnerText.Trim());
                        break;
                    case "Items":
                        // Items fills the P1 to P8 slots of this same road.
                        LoadItemsXml(n, road);
                        break;
                }
            }
            list.Add(road);
        }
        return list;
    }

    /// <summary>
    /// 设置预制体配置数据
    /// </summary>
    private static void LoadItemsXml(XmlNode xn, RoadModel rm)
    {
        // Each Pn element sets the matching prefab name and its required Offset; slots without an
        // element keep their defaults, and an element beyond P8 matches no case and is ignored.
        foreach (XmlNode node in xn.ChildNodes)
        {
            switch (node.Name.Trim())
            {
                case "P1":
                    rm.P1 = node.InnerText.Trim();
                    rm.Offset1 = float.Parse(node.Attributes["Offset"].Value, CultureInfo.InvariantCulture);
                    break;
                case "P2":
                    rm.P2 = node.InnerText.Trim();
                    rm.Offset2 = float.Parse(node.Attributes["Offset"].Value, CultureInfo.InvariantCulture);
                    break;
                case "P3":
                    rm.P3 = node.InnerText.Trim();
                    rm.Offset3 = float.Parse(node.Attributes["Offset"].Value, CultureInfo.InvariantCulture);
                    break;
                case "P4":
                    rm.P4 = node.InnerText.Trim();
                    rm.Offset4 = float.Parse(node.Attributes["Offset"].Value, CultureInfo.InvariantCulture);
                    break;
                case "P5":
                    rm.P5 = node.InnerText.Trim();
                    rm.Offset5 = float.Parse(node.Attributes["Offset"].Value, CultureInfo.InvariantCulture);
                    break;
                case "P6":
                    rm.P6 = node.InnerText.Trim();
                    rm.Offset6 = float.Parse(node.Attributes["Offset"].Value, CultureInfo.InvariantCulture);
                    break;
                case "P7":
                    rm.P7 = node.InnerText.Trim();
                    rm.Offset7 = float.Parse(node.Attributes["Offset"].Value, CultureInfo.InvariantCulture);
                    break;
                case "P8":
                    rm.P8 = node.InnerText.Trim();
                    rm.Offset8 = float.Parse(node.Attributes["Offset"].Value, CultureInfo.InvariantCulture);
                    break;
            }
        }
    }
    #endregion
    private static byte[] GetDataBytes(string path)
    {
        // Returns null when no resource exists at the path or it is not a TextAsset, since the as
        // cast then yields null.
        TextAsset asset = Resources.Load(path) as TextAsset;
        if (asset != null)
        {
            return asset.bytes;
        }
        else
            return null;
    }
    #endregion

    /// <summary>
    /// Reads StaticInfo.Profile from the save file and always leaves it non-null: a result that is
    /// not a PlayerProfile, or any exception while opening or reading, including a type rejected by
    /// ProfileBinder, is replaced by a new PlayerProfile.
    /// </summary>
    public static void LoadProfile()
    {
        try
        {
            // OpenOrCreate creates an empty file on first run; deserializing that empty stream
            // throws, and the catch below supplies the default profile.
            using (FileStream file = new FileStream(ProfilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                BinaryFormatter bf = new BinaryFormatter();
                // The binder is set before Deserialize so each type named in the stream is checked
                // before an object of it is created.
                bf.Binder = new ProfileBinder();
                StaticInfo.Profile = bf.Deserialize(file) as PlayerProfile;
                if (StaticInfo.Profile == null)
                {
                    StaticInfo.Profile = new PlayerProfile();
                }
            }
        }
        catch (System.Exception)
        {
            StaticInfo.Profile = new PlayerProfile();
        }
    }
    /// <summary>
    /// Writes StaticInfo.Profile, creating a default one first if it is null; every exception is
    /// caught and discarded, so a failed write reports nothing to the caller.
    /// </summary>
    public static void SaveProfile()
    {
        try
        {
            if (StaticInfo.Profile == null)
                StaticInfo.Profile = new PlayerProfile();
            // FileMode.Create truncates an existing file, so each save replaces the whole previous
            // content.
            using (FileStream file = new FileStream(ProfilePath, FileMode.Create, FileAccess.Write))
            {
                BinaryFormatter bf = new BinaryFormatter();
                // No binder is set for writing; the type check applies only when LoadProfile reads
                // the file back.
                bf.Serialize(file, StaticInfo.Profile);
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Only lets the profile's own types and plain data types be read back from the save file.
    /// </summary>
    private sealed class ProfileBinder : SerializationBinder
    {
        /// <summary>
        /// Resolves the assembly-qualified name taken from the stream and throws
        /// SerializationException when it cannot be resolved or is not allowed, which aborts the
        /// whole Deserialize call.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
                throw new SerializationException("Type not allowed in profile: " + typeName);
            return type;
        }

        /// <summary>
        /// Arrays are checked by their element type, and generic types by every type argument and
        /// then by their open definition. Example: List&lt;int&gt; passes because int is primitive
        /// and List`1 is in System.Collections.Generic; Dictionary&lt;string, T&gt; fails when T is
        /// outside the allowed set.
        /// </summary>
        private static bool IsAllowed(Type type)
        {
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsGenericType)
            {
                foreach (Type arg in type.GetGenericArguments())
                {
                    if (!IsAllowed(arg))
                        return false;
                }
                type = type.GetGenericTypeDefinition();
            }
            // Any type from the assembly that contains PlayerProfile is accepted.
            if (type.Assembly == typeof(PlayerProfile).Assembly)
                return true;
            // Otherwise only primitives, enums, string, decimal, DateTime and types in the two
            // collection namespaces pass.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type.Namespace == "System.Collections.Generic" || type.Namespace == "System.Collections";
        }
    }

}
