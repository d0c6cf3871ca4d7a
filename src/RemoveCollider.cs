/*
 * Remove disables this object's BoxCollider, if it has one, and plays MusicKey when that is set
 * and the audio manager exists.
 */
using UnityEngine;

/// <summary>
/// 移除碰撞体
/// </summary>
public class RemoveCollider : MonoBehaviour
{
    public string MusicKey = "";
    /// <summary>
    /// 移除碰撞体
    /// </summary>
    public void Remove()
    {
        BoxCollider col = this.gameObject.GetComponent<BoxCollider>();
        if (col != null)
        {
            col.enabled = false;
        }
        if (!string.IsNullOrEmpty(MusicKey))
        {
            if (StaticInfo.ScenesMusic != null)
            {
                StaticInfo.ScenesMusic.Play(MusicKey);
            }
        }
    }
}
