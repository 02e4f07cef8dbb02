using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a close mask, a button template and a content parent; no behaviour is defined on them
/// here.
/// </summary>
public class UIDropDownList : MonoBehaviour {
    [SerializeField]
    private Button mCloseMask;

    [SerializeField]
    private GameObject mButtonTemplate;

    [SerializeField]
    private Transform mButtonContent;

    // Start is called before the first frame update
    private void Start() { }

    // Update is called once per frame
    private void Update() { }
}
