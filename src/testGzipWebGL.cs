/*
 * Logs one fixed console message when this Unity component starts.
 */
using UnityEngine;

public class testGzipWebGL : MonoBehaviour
{
    private void Start()
    {
        Debug.Log("Only for WebGL");
    }
}
