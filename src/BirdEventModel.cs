using UnityEngine;

/// <summary>
/// Data for one event along the track, placed by its x position.
/// </summary>
public class BirdEventModel {
    /// <summary>
    /// 事件
    /// </summary>
    public string EventName { get; set; }

    /// <summary>
    /// 是否已触发
    /// </summary>
    public bool HasTriggered { get; set; }

    /// <summary>
    /// 出现位置
    /// </summary>
    public float PosX { get; set; }

    /// <summary>
    /// 是否需要文字提示
    /// </summary>
    public bool NoText { get; set; }

    /// <summary>
    /// 挡风时是否变慢
    /// </summary>
    public bool IsSlow { get; set; }
}
