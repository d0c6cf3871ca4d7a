using UnityEngine;

/// <summary>
/// UI缩放按比调整器
/// </summary>
public class UIScreenFixer : MonoBehaviour {

	/// <summary>
	/// 基础宽度
	/// </summary>
	public const float BaseWidth = 800f;

	/// <summary>
	/// 基础高度
	/// </summary>
	public const float BaseHeight = 480f;


	/// <summary>
	/// UI元素对象
	/// </summary>
	public GameObject[] UIItems;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		float ratio = (float)Screen.width / (float)Screen.height;

		// Only screens wider than 5:3 are touched. For example, 1920x1080 gives 1.78 > 1.67, and
		// 1920/800 = 2.4 is capped to 1.08.
		if (ratio > BaseWidth / BaseHeight ) {
			ratio = Screen.width / BaseWidth;
			for (int i = 0; i < UIItems.Length; i++) {

				// Any width of 864 pixels or more (800 × 1.08) gives the same stretch. Only x is
				// scaled.
				if(ratio > 1.08f ) ratio = 1.08f;

				UIItems[i].transform.localScale = new Vector3(ratio, 1f, 1f);
			
			}
		}
	}

	/// <summary>
	/// Fixer the specified UIItem.
	/// </summary>
	/// <param name="UIItem">UI item.</param>
	public void Fixer(GameObject UIItem)
    {
		float ratio = (float)Screen.width / (float)Screen.height;
		if (ratio > BaseWidth / BaseHeight ) {
			ratio = Screen.width / BaseWidth;
	
			if(ratio > 1.08f ) ratio = 1.08f;
			UIItem.transform.localScale = new Vector3(ratio, 1f, 1f);
	
		}
	}
}
