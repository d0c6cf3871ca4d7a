/*
 * Holds one road segment's configuration as plain properties, with no behaviour of its own.
 * RoadBuilder reads it to choose the prefab, place up to eight items, spawn a trap, and queue
 * rating, Fly and bird prompts at the segment's start x.
 */
using UnityEngine;


//关卡基础属性类
//关卡类
//存储数据
public class RoadModel
{
    /// <summary>
    /// Resources path of the segment prefab. It is also the key compared in CheckStraight and
    /// CheckShowRoadTip.
    /// </summary>
    public string FileName
    {
        get;
        set;
    }
    /// <summary>
    /// Resources path of a trap prefab spawned when the segment is built. An empty value means no
    /// trap.
    /// </summary>
    public string EventName
    {
        get;
        set;
    }
    /// <summary>
    /// 重生点
    /// </summary>
    public bool IsStartPos
    {
        get;
        set;
    }
    /// <summary>
    /// 终点
    /// </summary>
    public bool IsEndPos
    {
        get;
        set;
    }
    /// <summary>
    /// Measured ahead of the player's x at build time, not from the segment, to place the EventName
    /// trap.
    /// </summary>
    public float TrapDistance
    {
        get;
        set;
    }
    //单独设置随机路段的雨势
    public float RTrapDistance
    {
        get;
        set;
    }
    //场景对象
    public string OutScenes
    {
        get;
        set;
    }
    //随机生成飞碟
    public bool UFO
    {
        get;
        set;
    }
    //飞碟距离
    public float UFODistance
    {
        set;
        get;
    }

    /// <summary>
    /// P1 to P8 are item prefab paths placed at the segment's points p1 to p8, each raised by the
    /// matching Offset. Empty slots are skipped.
    /// </summary>
    public string P1
    {
        get;
        set;
    }
    public string P2
    {
        get;
        set;
    }
    public string P3
    {
        get;
        set;
    }
    public string P4
    {
        get;
        set;
    }
    public string P5
    {
        get;
        set;
    }
    public string P6
    {
        get;
        set;
    }
    public string P7
    {
        get;
        set;
    }
    public string P8
    {
        get;
        set;
    }
    public float Offset1
    {
        get;
        set;
    }
    public float Offset2
    {
        get;
        set;
    }
    public float Offset3
    {
        get;
        set;
    }
    public float Offset4
    {
        get;
        set;
    }
    public float Offset5
    {
        get;
        set;
    }
    public float Offset6
    {
        get;
        set;
    }
    public float Offset7
    {
        get;
        set;
    }
    public float Offset8
    {
        get;
        set;
    }
    /// <summary>
    /// CheckStraight counts 0 as a straight run and any other value as a slope.
    /// </summary>
    public int RoadType
    {
        get;
        set;
    }
    /// <summary>
    /// 随机路段安全类型（true表示不触发警告 false表示触发警告，随机生成的路段默认为safe）
    /// </summary>
    public bool IsSafe
    {
        get;
        set;
    }
    //小鸟
    public string BirdEvent
    {
        get;
        set;
    }
    /// <summary>
    /// Added to the segment's start x to place the bird event.
    /// </summary>
    public int BirdYard
    {
        get;
        set;
    }
    public bool BirdSlow
    {
        get;
        set;
    }
    //评级
    public int Evaluate
    {
        get;
        set;
    }
    public bool NoText
    {
        get;
        set;
    }
    /// <summary>
    /// Queues a rating entry of 100 at the segment start, which Update turns into the fly button
    /// prompt.
    /// </summary>
    public bool Fly
    {
        get;
        set;
    }
}
