/*
 * Fills one move-log row from '/'-separated text, storing the text and number and naming the
 * object after the number. A "*" row shows only the start text. Otherwise the head sprite and the
 * move text are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBig2GameMoveItem : MonoBehaviour {
    [SerializeField]
    private Text gameStart;     //开始游戏文字
    [SerializeField]
    private Text playMove;      //出牌
    [SerializeField]
    private Image head;         //头像
    [SerializeField]
    private GameObject infoParent;
    [HideInInspector]
    public string mFixPlayInfo;
    [HideInInspector]
    public int mCurNum;
	
	public void SetMoveInfo( string fixPlayInfo, int curNum )
	{
		name = curNum.ToString();
		
		mCurNum = curNum;
		mFixPlayInfo = fixPlayInfo;
		
		string[] showPlayInfos = fixPlayInfo.Split( new char[] { '/' } );
		
		if( showPlayInfos[0] == "*" )
		{
			infoParent.SetActive(false);
			gameStart.gameObject.SetActive(true);
			gameStart.text = showPlayInfos[1];
		}
		else 
		{
			infoParent.SetActive(true);
			gameStart.gameObject.SetActive(false);
			
			if( showPlayInfos[0] == "*1" )
			{
				head.sprite = PageManager.GetHeadSpriteAlt( int.Parse (showPlayInfos[1]) );

				playMove.text = showPlayInfos[2];
			}
			else
			{
				head.sprite = PageManager.GetHeadSpriteAlt( int.Parse (showPlayInfos[0]) );
				
				playMove.text = showPlayInfos[1];
			}
		}
	}

	/// <summary>
	/// Only forwards to SetMoveInfo.
	/// </summary>
	public void SetMoveInfoData( string fixPlayInfo, int curNum )
	{
		SetMoveInfo( fixPlayInfo, curNum );
	}
}
