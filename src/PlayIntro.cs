/*
 * FinishCamera removes this object's blur effect, its Animator and then this component; Start
 * caches the first two.
 */
using UnityEngine;

public class PlayIntro : MonoBehaviour {
	public UnityStandardAssets.ImageEffects.BlurOptimized bo;
	public Animator a;
	
	// Use this for initialization
	void Start () {
		bo = GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
		a = GetComponent<Animator>();
	}

	public void FinishCamera() {
		if (bo!=null) {
			Destroy(bo);
		}
		if (a!=null) {
			Destroy(a);
		}
		Destroy(this);
	}
}
