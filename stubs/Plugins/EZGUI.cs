// Stand-in for the EZ GUI plug-in: the controls the scripts use, with the members they call.
// A button tap (Tap(), the host's way to tap) invokes methodToInvoke on scriptWithMethodToInvoke, as EZ GUI does.
using UnityEngine;

// EZ GUI's text label.
public class SpriteText : MonoBehaviour
{
	public enum Anchor_Pos { Middle_Center }
	public string text = "";
	public Anchor_Pos anchor;
	public bool removeUnsupportedCharacters = true;
	public bool pixelPerfect;
	public float characterSpacing;
	public Camera renderCamera;
	bool hidden;

	public string Text { get { return text; } set { text = value ?? ""; } }
	public float CharacterSpacing { get { return characterSpacing; } set { characterSpacing = value; } }
	public void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() { return hidden; }
	public void SetCamera(Camera c) { renderCamera = c; }
}

// EZ GUI's button.
public class UIButton : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public float width, height;

	public virtual void Tap()
	{
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.Invoke(methodToInvoke, 0);
	}

	// Takes on the other button's size, look and invocation, as EZ GUI's Copy does.
	public void Copy(UIButton b)
	{
		width = b.width;
		height = b.height;
		scriptWithMethodToInvoke = b.scriptWithMethodToInvoke;
		methodToInvoke = b.methodToInvoke;
		if (renderer != null && b.renderer != null)
			renderer.material = b.renderer.material;
	}
}

// EZ GUI's list item: a button that lives in a UIScrollList.
public class UIListItem : UIButton
{
}

// EZ GUI's scroll list.
public class UIScrollList : MonoBehaviour
{
	public UIListItem CreateItem(GameObject prefab)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = transform;
		return go.GetComponent<UIListItem>() ?? go.AddComponent<UIListItem>();
	}
}

// EZ GUI's progress bar: Value is kept within 0..1.
public class UIProgressBar : MonoBehaviour
{
	public float m_value;
	public float Value { get { return m_value; } set { m_value = Mathf.Clamp01(value); } }
}

// EZ GUI's slider: Value is kept within 0..1.
public class UISlider : MonoBehaviour
{
	public float m_value;
	public float Value { get { return m_value; } set { m_value = Mathf.Clamp01(value); } }
}

// EZ GUI's panel manager: BringIn activates the child panel of that name and makes it current.
public class UIPanelManager : MonoBehaviour
{
	public static UIPanelManager instance;
	public string CurrentPanel;

	void Awake() { instance = this; }

	public void BringIn(string panel)
	{
		Transform t = transform.Find(panel);
		if (t == null)
			return;
		t.gameObject.SetActiveRecursively(true);
		CurrentPanel = panel;
	}
}

// EZ GUI's button that brings in a panel (by name, in panelManager or the scene's manager) before invoking its method.
public class UIBtnChangePanel : UIButton
{
	public UIPanelManager panelManager;
	public string panel = "";

	public override void Tap()
	{
		UIPanelManager m = panelManager != null ? panelManager : UIPanelManager.instance;
		if (m != null && !string.IsNullOrEmpty(panel))
			m.BringIn(panel);
		base.Tap();
	}
}
