using UnityEngine;

/// <summary>
/// A rating shown once when the track reaches PosX.
/// </summary>
public class EvaluateModel {
    /// <summary>
    /// 是否已触发
    /// </summary>
    public bool HasTriggered { get; set; }

    /// <summary>
    /// 出现位置
    /// </summary>
    public float PosX { get; set; }

    /// <summary>
    /// 1，2，3，4
    /// </summary>
    public int Evaluate { get; set; }
}
