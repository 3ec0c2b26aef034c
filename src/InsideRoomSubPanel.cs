/*
 * Base for in-room panels that show the current room's picture and description, plus the player's
 * score and rank when race info exists. Awake runs Initialize. Subclasses supply Reset and
 * Refresh. ResetInfoGroup shows or hides the score and rank pads to match the race info, and
 * RefreshMyRaceInfo fills them in.
 */
using UnityEngine;

public abstract class InsideRoomSubPanel : MonoBehaviour {
	public UISprite sprPic;
	public GameObject padMyScore;
	public GameObject padMyRank;
	public UILabel lblScoreName;
	public UILabel lblMyScore;
	public UILabel lblMyRank;
	public UILabel lblRoomDispID;
	public UILabel lblRoomDescrp;

	protected bool hasInitialized = false;
	
	public abstract void Reset();
	protected abstract void Refresh();
	
	protected virtual void Awake()
	{
		Initialize();
	}

	protected virtual void Initialize()
	{
		// The flag makes repeat calls return early, so setup in overrides runs once.
		if(hasInitialized)
			return;
		
		hasInitialized = true;
	}

	protected void ResetInfoGroup()
	{
		if(MyInfo.Instance.curRaceInfo == null)
		{
			NGUITools.SetActive(padMyScore, false);
			NGUITools.SetActive(padMyRank, false);
			// With the pads hidden, the description moves up to y 211 to fill their space; with
			// them shown it sits lower at y 50.
			lblRoomDescrp.transform.localPosition = VectorHelper.SetV3Y(lblRoomDescrp.transform.localPosition, 211);
		}
		else
		{
			NGUITools.SetActive(padMyScore, true);
			NGUITools.SetActive(padMyRank, true);
			lblRoomDescrp.transform.localPosition = VectorHelper.SetV3Y(lblRoomDescrp.transform.localPosition, 50);
		}	
	}
	
	public void RefreshMyRaceInfo()
	{
		if(MyInfo.RoomInfo == null)
			return;
		
		sprPic.atlas = AtlasManager.racesAtlas;
		
		if(MyInfo.RoomInfo.hasPicName && !string.IsNullOrEmpty(MyInfo.RoomInfo.picName))
		{
			sprPic.spriteName = MyInfo.RoomInfo.picName;
		}
		
		// Falls back to the default sprite when the room has no picture name, or when the name was
		// empty and the sprite kept a different earlier name.
		if(!MyInfo.RoomInfo.hasPicName || sprPic.spriteName != MyInfo.RoomInfo.picName)
		{
			sprPic.spriteName = "iguandan_default";
		}
		
		// Scales uniformly so that x becomes 146, then sets z to 1: a scale of (73, 50, 1) doubles
		// to (146, 100, 1).
		sprPic.transform.localScale = VectorHelper.SetV3Z(sprPic.transform.localScale * (146f / sprPic.transform.localScale.x), 1);
		
		lblRoomDescrp.text = MyInfo.RoomInfo.has_description ? MyInfo.RoomInfo.description : string.Empty;
		
		if(MyInfo.Instance.curRaceInfo == null)
			return;

		lblScoreName.text = "我的" + (MyInfo.Instance.curRaceInfo.hasScoreName ? MyInfo.Instance.curRaceInfo.scoreName : "积分");
		lblMyScore.text = MyInfo.Instance.raceScore.ToString();
		lblMyRank.text = MyInfo.Instance.raceRank.ToString();
	}
	
	public void Deactivate()
	{
		if(gameObject.active)
			NGUITools.SetActive(gameObject, false);
	}
	
	public void Activate()
	{
		if(!gameObject.active)
			NGUITools.SetActive(gameObject, true);
	}

	public void OnTableReturnBtnClick()
	{
		HallEventManager.Instance.RequestLeaveRoom(new Proto.FenmeTo.ULeaveRoom());
	}
}
