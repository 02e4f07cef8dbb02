using UnityEngine;

/// <summary>
/// Holds no logic; the read view used by the mailbox is the mReadPage object driven from
/// UIMailPage.
/// </summary>
public class UIMailReadPage : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
