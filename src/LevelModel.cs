/*
 * Holds one level's settings as plain auto-properties with no logic: road segments, wind, random
 * traps, background and start type, two pass conditions, coin and bullet counts and generation
 * limits. Unset properties keep their defaults, so Roads and RandomTrapFile stay null until
 * assigned.
 */
using UnityEngine;
using System.Collections.Generic;

//*关卡配置类
public class LevelModel {
    //关卡文件名
    public string FileName { get; set; }

    //编号
    public string Index { get; set; }

    //是否随机关卡
    public bool IsRandom { get; set; }

    //路段
    public List<RoadModel> Roads { get; set; }

    //是否开启刮风
    public bool LongJuanFeng { get; set; }

    //刮风最大强度
    public float FengMax { get; set; }

    //刮风偏离方向
    public float FengOffset { get; set; }

    //是否启用随机陷阱
    public bool RandomTrap { get; set; }

    //随机陷阱概率
    public float RandomTrapProbability { get; set; }

    //随机陷阱最近距离
    public float RandomTrapDistance { get; set; }

    //随机陷阱文件
    public List<string> RandomTrapFile { get; set; }

    //背景索引
    public int ScenesIndex { get; set; }

    //起始类型
    public int StartType { get; set; }

    //提示语
    public int LevelTip { get; set; }

    //过关条件1
    public int Mission1Index { get; set; }

    /// <summary>
    /// Target value for the first pass condition named by Mission1Index; the gift below belongs to
    /// the same condition.
    /// </summary>
    public int Mission1Value { get; set; }

    public int Mission1Gift { get; set; }

    //过关条件2
    public int Mission2Index { get; set; }

    /// <summary>
    /// Same pairing as the first condition, for Mission2Index.
    /// </summary>
    public int Mission2Value { get; set; }

    public int Mission2Gift { get; set; }

    //金币数
    public int CoinCount { get; set; }

    public float EndPosX { get; set; }

    //子弹开始数量
    public int DanStart { get; set; }

    //关卡长度
    public int LevelLength { get; set; }

    //陷阱概率提升
    public float TrapUp { get; set; }

    //子弹概率提升
    public float DanUp { get; set; }

    //金币道路
    public int GoldRoad { get; set; }

    //最长直线长度
    public int MaxStraight { get; set; }

    //最长坡长度
    public int MaxSlope { get; set; }

    public float Close1 { get; set; }

    public float Close2 { get; set; }

    public float CloseDown { get; set; }

    public int GoldLength { get; set; }

    /// <summary>
    /// False unless set, like every bool here.
    /// </summary>
    public bool IsBird { get; set; }

}
