using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A lottery page of bet rows (the bet list, the bet page): each row is of the kind its bet type
/// needs, taken from the pool or copied from its template; the close button closes the page.
/// </summary>
public abstract class LotteryRowsPage : MonoBehaviour
{
    [SerializeField]
    protected RectTransform content;
    /// <summary>
    /// Row templates: 4D/3D/2D and the colok kinds (and every kind without its own row), 50-50,
    /// kombinasi, shio.
    /// </summary>
    [SerializeField]
    private GameObject item4DC;
    [SerializeField]
    private GameObject item5050;
    [SerializeField]
    private GameObject itemKK;
    [SerializeField]
    private GameObject itemSHIO;
    [SerializeField]
    private LotteryItemPool pool;
    [SerializeField]
    private Button closeButton;

    private readonly List<KeyValuePair<LotteryItemPool.BetKind, GameObject>> rows = new List<KeyValuePair<LotteryItemPool.BetKind, GameObject>>();

    /// <summary>
    /// The page's prefab, the popup the close button closes.
    /// </summary>
    protected abstract string PrefabKey { get; }

    void Awake()
    {
        pool.RebuildPools();
    }

    void OnEnable()
    {
        closeButton.onClick.AddListener(OnClose);
    }

    void OnDisable()
    {
        closeButton.onClick.RemoveListener(OnClose);
    }

    private void OnClose()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        PageManager.ClosePopupByKey(PrefabKey);
    }

    protected GameObject TakeRow(LotteryItemPool.BetKind kind)
    {
        GameObject obj = pool.GetFromPool(kind);
        if (obj == null)
        {
            GameObject template = TemplateOf(kind);
            if (template == null)
            {
                return null;
            }
            obj = Instantiate(template, content);
        }
        obj.SetActive(true);
        rows.Add(new KeyValuePair<LotteryItemPool.BetKind, GameObject>(kind, obj));
        return obj;
    }

    protected virtual GameObject TemplateOf(LotteryItemPool.BetKind kind)
    {
        switch (kind)
        {
            case LotteryItemPool.BetKind.SHIO:
                return itemSHIO;
            case LotteryItemPool.BetKind.Fifty50:
                return item5050;
            case LotteryItemPool.BetKind.KOMBINASI:
                return itemKK;
            default:
                return item4DC;
        }
    }

    protected virtual void ClearRows()
    {
        foreach (KeyValuePair<LotteryItemPool.BetKind, GameObject> row in rows)
        {
            row.Value.SetActive(false);
            pool.ReturnToPool(row.Value, row.Key);
        }
        rows.Clear();
    }

    protected int RowCount
    {
        get { return rows.Count; }
    }
}
