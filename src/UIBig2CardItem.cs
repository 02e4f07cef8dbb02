/*
 * Shows one played hand in a row. The first five children are hidden, then the '?'-separated text
 * is parsed into card numbers, and each card's sprite goes onto the child with the same index.
 * SetCardItemInfo only forwards to SetCardItemData.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBig2CardItem : MonoBehaviour {
    [HideInInspector]
    public string mFixPlayInfo;
    [HideInInspector]
    public int mCurNum;

	public void SetCardItemData( string fixPlayInfo, int curNum )
	{
		mFixPlayInfo = fixPlayInfo;
		mCurNum = curNum;
		
		name = curNum.ToString();
		
		for( int i = 0; i < 5; i++ ) 
		{
			transform.GetChild (i).gameObject.SetActive(false);
		}
		
		string[] showPlayInfos = fixPlayInfo.Split( new char[] { '?' } );
		
		gameObject.SetActive(true);
		
		// The last split piece is skipped, so "3?17?" shows two cards. More than five cards would
		// reach children that were not hidden first.
		for( int i = 0; i < showPlayInfos.Length - 1; i++ )
		{
			transform.GetChild(i).gameObject.SetActive(true);
			
			int curShowNum = int.Parse( showPlayInfos[i] );
			
			transform.GetChild(i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetSpriteByNum(curShowNum);
        }
	}

	public void SetCardItemInfo( string fixPlayInfo, int curNum )
	{
		SetCardItemData( fixPlayInfo, curNum );
	}
}
