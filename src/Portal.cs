using UnityEngine;

public class Portal : MonoBehaviour {

    public PlayerController playerController;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only colliders tagged Player count; playerController must be assigned in the inspector.
    /// </summary>
    void OnTriggerEnter(Collider coll) {
        if (coll.CompareTag("Player")) {
            playerController.Win();
        }
    }
}
