/*
 * Empty Unity component with no fields or behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImgTitleDataItem : MonoBehaviour
{
}
