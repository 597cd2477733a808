using UnityEngine;

public class MaterialChanger : MonoBehaviour
{
	// Puts m on every renderer under this object.
	public void ChandeMaterial (Material m)
	{
		foreach (var r in GetComponentsInChildren<Renderer>())
			r.material = m;
	}
}
