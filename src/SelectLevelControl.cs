using UnityEngine;

/// <summary>
/// 选择关卡界面控制器
/// </summary>
public class SelectLevelControl : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 选择关卡
    /// </summary>
    public void SelectLevel(int levelIndex, string ScName)
    {
        // The index is stored before the load so the scene that loads can read which level was
        // picked.
        StaticInfo.SelectedLevelIndex = levelIndex;
        Application.LoadLevel(ScName);
    }
}
