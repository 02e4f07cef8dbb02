/*
 * Every frame sets Y scale to X scale times screen height/width; 1080/1920 with X=2 gives 1.125.
 */
using UnityEngine;

public class UISpriteAutoLength : MonoBehaviour
{
    #region
	void Start()
	{
	}
    #endregion

    #region
	void Update()
	{
		base.transform.localScale = new Vector3(base.transform.localScale.x, (float)Screen.height / (float)Screen.width * base.transform.localScale.x, base.transform.localScale.z);
	}
    #endregion

}
