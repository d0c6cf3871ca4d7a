using UnityEngine;

public class ChangeNameCollide : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Renames the GameObject this component is attached to, not any racer or profile name.
    /// </summary>
    public void ChangeMyName(string name)
    {
        this.name = name;
    }
}
