/*
 * Records, per level index, whether each of two missions is complete.
 */
using UnityEngine;

[System.Serializable]
public class MissionCompleteProfile {
    public int Index { get; set; }

    public bool Mission1Complete { get; set; }

    public bool Mission2Complete { get; set; }
}
