/*
 * Runs simple frame-driven effects. startEffect instantiates a prefab under a given parent and
 * records an Item, and Update advances each Item by one tick per frame. WAVE effects scale from
 * start to goal while fading a sprite from 0.8 alpha to 0. DUST effects stretch vertically, fade a
 * red tint on CustomPanel children and drift upward. Items flagged for deletion, or whose object
 * is gone, are destroyed and removed at the end of each Update.
 */
using UnityEngine;
using System.Collections;

public class EffectManager : MonoBehaviour {
	public enum TYPE{
		WAVE,		//波紋的な演出
		DUST,		//土煙的な演出
	}
	
	public enum MODE{
		PLAY,
		LOOP,
		PINGPONG,
	}
	
	
	
	public class Item{
		public TYPE type;
		public Vector3 pos;
		public Vector3 start;
		public Vector3 goal;
		public GameObject obj = null;
		public GameObject sprObj = null;
		/// <summary>
		/// nowTime and endTime count Update ticks, not seconds.
		/// </summary>
		public int nowTime;
		public int endTime;
		public MODE mode;
		public bool deleteFlag;
		
		/// <summary>
		/// Jumping to the end and dropping the object makes the next Update flag the item for
		/// removal.
		/// </summary>
		public void stopEffect(){
			mode = MODE.PLAY;
			nowTime = endTime;
			
			Destroy(obj);
			obj = null;
		}
		
		public void setMode(MODE mode){
			this.mode = mode;
		}
	}
	
	
	
	private static EffectManager _Instance;
	private static GameObject _Container = null;
	
 	private ArrayList itemList = new ArrayList();
	
	private	MaterialPropertyBlock	materialPropertyBlock;
	
	
	public Item startEffect(TYPE type, Vector3 pos, Vector3 start, Vector3 goal, float endTime,Transform parent, MODE mode = MODE.PLAY){
		Item item = new Item();
		
		item.type = type;
		item.pos = pos;
		item.start = start;
		item.goal = goal;
		item.nowTime = 0;
		// Converts seconds to ticks at 30 per second; 0.5 gives 15 ticks.
		item.endTime = (int)(endTime*30);
		item.mode = mode;
		itemList.Add(item);
		
		switch(type){
		case TYPE.WAVE:
			item.obj = (GameObject)Instantiate(Resources.Load ("prefabs/layers/layerFarm/parts/FarmDummy"));
			item.sprObj = item.obj.transform.FindChild ("Sprite (CommonDummy)").gameObject;
			item.obj.transform.parent = parent;
			item.obj.transform.localPosition = pos;
			// Begins at the start scale; Update then interpolates toward goal.
			item.obj.transform.localScale = new Vector3(start.x, start.y, 1);
			break;
			
		case TYPE.DUST:
			item.obj = (GameObject)Instantiate(Resources.Load ("prefabs/Common/CommonDust"));
			// The dust is placed slightly above pos; only the local copy is raised, so item.pos
			// keeps the given value.
			pos.y += 0.05f;
			item.obj.transform.parent = parent;
			item.obj.transform.localPosition = pos;
			item.obj.transform.localScale = new Vector3(1, 0.1f, 1);
			break;
			
		default:
			break;
		}
		
		return item;
	}
	
	public void allStopEffect(){
		foreach(Item item in itemList){
			item.stopEffect();
		}
	}
	
	
	
	void Awake()
	{
		if (_Instance == null)
		{
			_Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else{
			UtilityFunction.debugLog("EffectManager::Arake() Destroy");
			Destroy(gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
		//パフォーマンス向上のためシェーダーの値を扱うクラス（色のフェードアウトで使用）
		materialPropertyBlock = new MaterialPropertyBlock();
	}
	
	// Update is called once per frame
	void Update () {
		foreach(Item item in itemList){
			int timePos = 0;
			
			// An object destroyed elsewhere or cleared by stopEffect marks the item for removal.
			if(item.obj == null){
				item.deleteFlag = true;
			}
			else{
				switch(item.type){
					case TYPE.WAVE:
						timePos = getNowTimePos(item);
						// Linear interpolation; start.x 1, goal.x 3, endTime 10 and timePos 5 give
						// x = 2.
						float x = item.start.x + (item.goal.x - item.start.x) * timePos/(float)item.endTime;
						float y = item.start.y + (item.goal.y - item.start.y) * timePos/(float)item.endTime;
						item.obj.transform.localScale = new Vector3(x, y, 1);
						float alpha = 0.8f - 0.8f*timePos/(float)item.endTime;
						Color col = new Color(1f,1f,1f,alpha);
						
						NGUISupport.changeSpriteColor(item.sprObj, col);
						// continue skips the upward drift below, which only DUST effects get.
						continue;
					case TYPE.DUST:
						timePos = getNowTimePos(item);
						
						// goal.x serves as the vertical growth: at the last tick the y scale is
						// 0.1 + goal.x.
						float y2 = 0.1f + (item.goal.x * timePos/(float)item.endTime);
						item.obj.transform.localScale = new Vector3(1, y2, 1);
						
						float alpha2 = 1f - (1 * timePos/(float)item.endTime);
						Color col2 = new Color(1f,0f,0f,alpha2);
						
						Transform[] transList = item.obj.transform.GetComponentsInChildren<Transform>();
						
						foreach(Transform child in transList){
							if(child.gameObject.name.CompareTo("CustomPanel") == 0){
								materialPropertyBlock.Clear();
								// A property block sets the colour per renderer without creating a
								// new material.
								materialPropertyBlock.AddColor("_Color", col2);
								child.transform.renderer.SetPropertyBlock(materialPropertyBlock);
							}
						}
						break;
					default:
						continue;
				}
				
				
				
				// Rises 0.35 units in total over one full run, an equal share per tick.
				Vector3 p = item.obj.transform.localPosition;
				//positionの適当な数値
				p.y += 0.35f/item.endTime;
				item.obj.transform.localPosition = p;
			}
		}
		
		// Removes one flagged item per pass and restarts the foreach, since an ArrayList cannot be
		// changed while it is being enumerated.
		while(true){
			
			bool delete = false;
			
			foreach(Item item in itemList){
				if(item.deleteFlag){
					Destroy(item.obj);
					itemList.Remove(item);
					delete = true;
					break;
				}
			}
			
			if(!delete){
				break;
			}
		}
	}
	
	
	private int getNowTimePos(Item item){
		int timePos = 0;
		
		switch(item.mode){
			case MODE.PLAY:
				item.nowTime++;
				if(item.nowTime >= item.endTime){
					item.nowTime = item.endTime;
					// PLAY stops at the last tick and flags the item; LOOP and PINGPONG never end
					// on their own, only through stopEffect.
					item.deleteFlag = true;
				}
				timePos = item.nowTime;
				break;
				
			case MODE.LOOP:
				item.nowTime++;
				if(item.nowTime >= item.endTime){
					item.nowTime = 0;
				}
				timePos = item.nowTime;
				break;
				
			case MODE.PINGPONG:
				item.nowTime++;
				if(item.nowTime >= item.endTime*2){
					item.nowTime = 0;
				}
				if(item.nowTime < item.endTime){
					timePos = item.nowTime;
				}else{
					// PINGPONG counts up to endTime, then back down; with endTime 10, nowTime 15
					// gives timePos 5, and the cycle restarts at 20.
					timePos = item.endTime*2 - item.nowTime;
				}
				break;
		}
		return timePos;
	}
	
	public static EffectManager Instance{
		get
		{
			if (_Instance == null)
			{
				if (_Container == null)
				{
					_Container = GameObject.Find("singleton EffectManager");
					if (_Container == null)
					{
						UtilityFunction.debugLog("EffectManager new!");
						_Container = new GameObject();
						_Container.name = "singleton EffectManager";
					}
					_Instance = _Container.AddComponent<EffectManager>();
				}
				GameObject obj = GameObject.Find("Managers");
				if (obj != null)
				{
					_Container.transform.parent = obj.transform;
				}
				else
				{
					UtilityFunction.debugLog("EffectManager no manager!");
				}
				DontDestroyOnLoad(_Container);
			}
			
			return	_Instance;
		}
		
		private set { _Instance = value; }
	}
}
