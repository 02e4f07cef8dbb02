/*
 * Replaces the sprites on up to five scene images, but only when the login manager reports an
 * extended skin. The sprite set is looked up by game id. When the id is left empty in the
 * inspector, it falls back to the active scene's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public sealed class UISpecialChangeImgScp : MonoBehaviour
{
    [Header("horizontal")]
    [SerializeField]
    private Image m_ChangeBgImg;
    [SerializeField]
    private Image m_ChangeTable0Img;
    [SerializeField]
    private Image m_ChangeTable1Img;
    [SerializeField]
    private Image m_ChangeChairImg;
    [Header("Vertical")]
    [SerializeField]
    private Image m_ChangeBgImgV;
    [SerializeField]
    private string m_GameId = string.Empty;

    private void Start()
    {
        // Lets the same component work in different scenes without setting the id in each one.
        if (string.IsNullOrEmpty(m_GameId))
        {
            m_GameId = SceneManager.GetActiveScene().name;
        }
        if (LMMonoSingleton<LoginManager>.GetInstance().IsExtendedSkin())
        {
            ApplyGameSprites();
        }
    }

    private void ApplyGameSprites()
    {
        // Indexes 0 to 4 map to the background, the two tables, the chair and the vertical
        // background. A slot is skipped when its image is unassigned or its sprite is null, so
        // that image keeps its current sprite.
        Sprite[] sprites = LMMonoSingleton<Boot>.GetInstance().GetGameSprites(m_GameId);
        if (m_ChangeBgImg != null && sprites[0] != null)
        {
            m_ChangeBgImg.sprite = sprites[0];
        }
        if (m_ChangeTable0Img != null && sprites[1] != null)
        {
            m_ChangeTable0Img.sprite = sprites[1];
        }
        if (m_ChangeTable1Img != null && sprites[2] != null)
        {
            m_ChangeTable1Img.sprite = sprites[2];
        }
        if (m_ChangeChairImg != null && sprites[3] != null)
        {
            m_ChangeChairImg.sprite = sprites[3];
        }
        if (m_ChangeBgImgV != null && sprites[4] != null)
        {
            m_ChangeBgImgV.sprite = sprites[4];
        }
    }

}
