/*
 * Each frame shows btn1 and btn2 while any object in menu is itself active, and hides both when
 * none is.
 */
using UnityEngine;

public class ShowHideUrls : MonoBehaviour {

    public GameObject[] menu;
    public GameObject btn1;
    public GameObject btn2;

    bool b = false;
	
	// Update is called once per frame
	void Update () {
        b = false;
        // With an empty menu array b stays false, so both buttons are hidden.
        foreach (GameObject go in menu) {
            if (go.activeSelf) {
                b = true;
            }
        }
        
        if (b) {
            // SetActive is called only when the state actually needs to change.
            if (!btn1.gameObject.activeSelf) {
                btn1.SetActive(true);
            }
            if (!btn2.gameObject.activeSelf) {
                btn2.SetActive(true);
            }
        } else {
            if (btn1.gameObject.activeSelf) {
                btn1.SetActive(false);
            }
            if (btn2.gameObject.activeSelf) {
                btn2.SetActive(false);
            }
        }

	}
}
