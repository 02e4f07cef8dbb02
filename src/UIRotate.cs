/*
 * Spins its object one degree around Z every frame.
 */
using UnityEngine;

public class UIRotate : MonoBehaviour {
	public Space rotateSpace;

    void Update()
	{
		base.transform.Rotate(new Vector3(0f, 0f, 1f), rotateSpace);
	}
}
