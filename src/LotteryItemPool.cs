/*
 * Keeps a reusable list of GameObjects for each bet kind. RebuildPools must run before
 * ReturnToPool or GetFromPool, since both index allPool by kind and a missing key throws.
 * GetFromPool hands back the oldest returned object, or null when that kind's list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class LotteryItemPool : MonoBehaviour {

    public enum BetKind
    {
        Digits4To2=1,
        COLOK_JITU2=2,
		COLOK_BEBAS=3,
		COLOK_BEBAS_2D=4,
		COLOK_NAGA = 5,
		SHIO = 6,
        TENGAH_TEPI = 7,
        DASAR = 8,
        Fifty50 = 9,
        SILANG_HOMO = 10,
        KEMBANG_KEMPIS = 11,
        KOMBINASI= 12,
        Money=13,
        Title = 14,
    }
    public Dictionary<BetKind, List<GameObject>> allPool = new Dictionary<BetKind, List<GameObject>>();
    List<GameObject> tmpPool;

    public void RebuildPools()
    {
        // Clearing first lets RebuildPools run again without Add throwing on a duplicate key; each
        // kind then gets a new empty list.
        allPool.Clear();
        foreach (BetKind item in System.Enum.GetValues(typeof(BetKind)))
        {
            tmpPool = new List<GameObject>();
            allPool.Add(item, tmpPool);
        }
    }

    public void ReturnToPool(GameObject obj,BetKind itemPoolType)
    {
        allPool[itemPoolType].Add(obj);
    }
    void Update()
    {
        
    }

    public GameObject GetFromPool(BetKind type)
    {
        GameObject tmpObj = null;
        if (allPool[type].Count > 0)
        {
            tmpObj = allPool[type][0];
            allPool[type].RemoveAt(0);
        }
        return tmpObj;
    }
    public void ClearAllLists()
    {
        foreach(List<GameObject> l in allPool.Values)
        {
            l.Clear();

        }
    }

    public void ClearPools()
    {
    }

    void Start()
    {
        
    }
}
