/*
 * Provides a leaderboard panel singleton. On wake it prepares three ArrayLists for per-type row
 * data, then finds the row components under the grid and numbers them "No.1", "No.2" and so on.
 * setRank copies a PlayerData array into one list, setEnbaled fades the shade in or hides the
 * panel, and updatePanel shows the list's parent and removes any SpringPanel on it.
 */
using UnityEngine;
using System.Collections;

public class LeaderboardPanel : MonoBehaviour {
	
	private static LeaderboardPanel _instance;
	public static LeaderboardPanel instance {
		get {
			return _instance;
		}
	}

	public UISprite _SpriteShade;
	public GameObject _PrefabSimple;
	public UIImageButton _ButtonClose;

	public UIPanel _Panel;
	public UIGrid _Grid;
	public UIScrollBar _ScrollBar;
	
	private GameObject _LeaderboardParent;
	public ALeaderboard[] _LeaderboardLines;
	public MyLeaderboard _LeaderboardMy;
	public UILabel _LabelWarn;

	/// <summary>
	/// One list per rank type 0 to 2. setRank fills them, and Awake must run first or the entries
	/// are null.
	/// </summary>
	public ArrayList[] _ArrayDatas = new ArrayList[3];

	public struct PlayerData {
		public int rank;
		public int score;
		public string name;

		public string loc;
	}

	void Awake() {
		_instance = this;
		
		for(int i = 0; i < 3; ++i)
			_ArrayDatas[i] = new ArrayList();
		
		_LeaderboardLines = _Grid.GetComponentsInChildren<ALeaderboard>();
		for(int i = 0; i < _LeaderboardLines.Length; ++i) {
			_LeaderboardLines[i]._LabelIndex.text = "No." + (i + 1);
		}
		
		_LeaderboardParent = _Panel.transform.parent.gameObject;
	}

	// Use this for initialization
	void Start () {
		UIEventListener.Get(_ButtonClose.gameObject).onClick = OnClose;
	}

	private void OnClose(GameObject obj) {
		setEnbaled(false);
	}
	
	public void setEnbaled(bool enabled)
	{		
		if(enabled) 
		{
			_SpriteShade.alpha = 0;
			TweenAlpha.Begin(_SpriteShade.gameObject, 0.5f, 1);
			
			if(!this.gameObject.activeSelf) {
				this.gameObject.SetActive(true);
			}
		}
		else 
		{
			_SpriteShade.alpha = 0;
			
			if(this.gameObject.activeSelf) {
				this.gameObject.SetActive(false);
			}
		}
	}
	
	public void OnChangeTab()
	{
	}
	
	/// <summary>
	/// Types above 2 are ignored, and a negative type throws because it indexes the array directly.
	/// The list is cleared first, so each call replaces rather than appends; for example, 10
	/// records followed by 4 leaves 4.
	/// </summary>
	public void setRank(int type, PlayerData[] datas) {

		if (type > 2) {
			return;
		}
		
		_ArrayDatas [type].Clear ();
		
		for(int i = 0; i < datas.Length; ++i) {
			PlayerData p = new PlayerData ();
			
			p.name = datas [i].name;
			p.rank = datas [i].rank;
			p.loc = datas [i].loc;
			p.score = datas [i].score;

			_ArrayDatas [type].Add (p);
		}
	}

	private void loadingData(int index) {
	}
	
	public void updatePanel() {
		_LabelWarn.enabled = false;
		
		if (!_LeaderboardParent.activeSelf) {
			_LeaderboardParent.SetActive(true);
		}
		
		SpringPanel _Spring = _Panel.GetComponent<SpringPanel>();
		if(_Spring) {
			Destroy(_Spring);
		}
	}
}
