/*
 * Declares a MonoBehaviour whose Start and Update methods have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame30RecordPageItem : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {

	}
}
