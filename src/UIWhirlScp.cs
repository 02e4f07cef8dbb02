/*
 * Keeps one of two layout directions and shows its matching root object. The button's click, wired
 * in Awake and unwired in OnDestroy, calls ToggleWhirl, which flips the direction and hands it to
 * SetWhirl. SetWhirl stores it, activates only the matching root and then calls every callback
 * added through AddDirectionListener as one multicast delegate. The field starts at Horizontal,
 * but both roots keep their scene state until SetWhirl first runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot tables' landscape/portrait switch: its button turns the table between the two layouts,
/// showing the matching root, and tells the listeners the new direction.
/// </summary>
public class UIWhirlScp : MonoBehaviour
{
    public enum WhirlDirection
    {
        Horizontal,
        Vertical
    }

    public delegate void WhirlCallback(WhirlDirection direction);

    [SerializeField] private Button m_WhirlButton;
    [SerializeField] private GameObject m_HorizontalGo;
    [SerializeField] private GameObject m_VerticalGo;

    private WhirlDirection direction = WhirlDirection.Horizontal;
    private WhirlCallback directionListeners;

    void Awake()
    {
        m_WhirlButton.onClick.AddListener(ToggleWhirl);
    }

    void OnDestroy()
    {
        m_WhirlButton.onClick.RemoveListener(ToggleWhirl);
    }

    public WhirlDirection GetWhirl()
    {
        return direction;
    }

    public void AddDirectionListener(WhirlCallback callback)
    {
        // Adding the same callback twice makes it run twice per switch; each
        // RemoveDirectionListener call takes off one copy.
        directionListeners += callback;
    }

    public void RemoveDirectionListener(WhirlCallback callback)
    {
        directionListeners -= callback;
    }

    public void ToggleWhirl()
    {
        SetWhirl(direction == WhirlDirection.Horizontal ? WhirlDirection.Vertical : WhirlDirection.Horizontal);
    }

    public void SetWhirl(WhirlDirection newDirection)
    {
        direction = newDirection;
        m_HorizontalGo.SetActive(direction == WhirlDirection.Horizontal);
        m_VerticalGo.SetActive(direction == WhirlDirection.Vertical);
        if (directionListeners != null)
        {
            directionListeners(direction);
        }
    }
}
