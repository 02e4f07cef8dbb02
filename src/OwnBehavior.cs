/*
 * Only holds inspector references to the local player's play, pass and hint buttons and to its
 * head, frame, pass marker, name and coin objects; nothing here reads or changes them.
 */
using UnityEngine;
using UnityEngine.UI;

public class OwnBehavior : MonoBehaviour {
    [SerializeField]
    private Button play;
    [SerializeField]
    private Button pass;
    [SerializeField]
    private Button hint;
    [SerializeField]
    private GameObject head;
    [SerializeField]
    private GameObject frame;
    [SerializeField]
    private GameObject passActive;
    [SerializeField]
    private GameObject nameSelf;
    [SerializeField]
    private GameObject coin;

    // Update is called once per frame
    void Update () {
		
	}
    void Start()
    {
    }
}
