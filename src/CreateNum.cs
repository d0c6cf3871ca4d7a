using UnityEngine;

// Lays out a number as digit objects: one clone of digits[d] per decimal digit, left to right from pos,
// spacing apart on x, under parent.
public class CreateNum {
	
	public CreateNum(){
	}
	
	public CreateNum(string name){
	}
	
	public GameObject[] GetNumCreateObj(int value, Vector3 pos, Vector3 scale, float spacing, GameObject parent, GameObject[] digits){
		string text = value.ToString();
		GameObject[] objs = new GameObject[text.Length];
		for(int i = 0; i < text.Length; i++){
			objs[i] = (GameObject)Object.Instantiate(digits[text[i] - '0']);
			objs[i].transform.position = pos + new Vector3(i * spacing, 0, 0);
			objs[i].transform.parent = parent.transform;
			objs[i].transform.localScale = scale;
		}
		return objs;
	}
}
