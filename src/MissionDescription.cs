/*
 * Pairs a level index and tip with two mission IDs and their target values.
 */
using UnityEngine;

public class MissionDescription {
    public int LevelTip { get; set; }

    public int Index { get; set; }

    public int Mission1ID { get; set; }

    public int Mission1Value { get; set; }

    public int Mission2ID { get; set; }

    public int Mission2Value { get; set; }
}
