/*
 * Turns an arrow object horizontally toward a target transform each frame. Instance returns an
 * existing arrow or creates one under the main camera. Start picks the target: the current history
 * transform while the backpack has no CageDetails entry, otherwise the raptor transform.
 */
using UnityEngine;

public class PointingArrow : MonoBehaviour {
    private static PointingArrow _instance;
    public static PointingArrow Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<PointingArrow>();

                // Falls back to a GameObject named PointingArrow; if that is absent or lacks the
                // component, a new one is created as a child of the main camera.
                if (_instance == null) {

                    var go = GameObject.Find("PointingArrow");
                    if (go != null) {
                        _instance = go.GetComponent<PointingArrow>();
                    }

                    if (go == null || _instance == null) {
                        go = new GameObject("PointingArrow");
                        go.transform.parent = Camera.main.transform;
                        _instance = go.AddComponent<PointingArrow>();
                    }
                }
            }

            return _instance;
        }
    }
    public Transform tar;
    public Transform arrowTransform;
    public float lerpMult = 10f;
    // Use this for initialization
    void Start () {
        if (!InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.CageDetails)) {
            tar = GameController.Instance.historyTransforms[GameController.Instance.historyTransformIndex];
        } else {
            tar = GameController.Instance.raptorTransform;
        }
    }

    void OnEnable() {
        // Shows the arrow graphic again whenever this component is enabled.
        if (arrowTransform != null) {
            arrowTransform.gameObject.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (tar != null) {
            transform.LookAt(tar.position);
            // Keeps only the yaw from LookAt, so the arrow stays level when the target is above or
            // below it.
            transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y, 0));
        }
	
	}
}
