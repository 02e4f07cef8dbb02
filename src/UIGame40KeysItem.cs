using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no behaviour; only the empty Unity event methods exist.
/// </summary>
public class UIGame40KeysItem : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
