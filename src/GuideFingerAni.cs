/*
 * Blinks between this object's first two children, showing one at full alpha and hiding the other,
 * and swaps them every maxTime seconds. Needs at least two children with renderers; both colours
 * are reset every frame.
 */
using UnityEngine;

public class GuideFingerAni : MonoBehaviour {

    GameObject finger1;
    GameObject finger2;

    private float changeTime = 0;

    public float maxTime = 0.7f;

    private bool isChange = true;

    void Start() {
        finger1 = transform.GetChild(0).gameObject;
        finger2 = transform.GetChild(1).gameObject;
    }

    void Update() {
        // While isChange is true, finger1 is shown.
        if (isChange) {
            finger1.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            finger2.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0);

            changeTime += Time.deltaTime;
            if (changeTime >= maxTime) {
                changeTime = 0;
                isChange = false;
            }
        } else {
            finger1.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0);
            finger2.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1f);

            changeTime += Time.deltaTime;
            if (changeTime >= maxTime) {
                changeTime = 0;
                isChange = true;
            }
        }

    }




}
