/*
 * Builds a fixed-size NGUI scroll list from a Resources prefab, places the items on a grid and
 * sends item presses to a target object through SendMessage. initScrollView stores the settings
 * and finds the panel and grid by name. It then calls createScrollViewItem, which makes hidden
 * copies and writes each copy's index into its index label, and bindScrollViewItem, which parents
 * the copies to the grid and lays them out. ScrollViewItem reads that label back to set
 * nPushIndex_ before it calls a push method. releaseScrollViewItem undoes the binding and keeps
 * the items, and destroyScrollViewItem destroys them.
 */
using UnityEngine;

public class ScrollView : MonoBehaviour { 

	/// <summary>
	/// Name of the child label that holds an item's index. ScrollViewItem parses its text with
	/// int.Parse, so the text must stay an integer.
	/// </summary>
	public const string OBJECT_NAME_INDEX = "Label(ScrollViewItemIndex)";

	public const int SCROLLVIEW_DIRECTION_VERTICAL = 0;
	public const int SCROLLVIEW_DIRECTION_HORIZONTAL = 1;

	public int nId = -1;
	
	/// <summary>
	/// Index of the last pressed item, -1 until the first press. It is written before the callback
	/// message is sent, so the receiver can read it.
	/// </summary>
	public int 		nPushIndex_ = -1;
	
	protected GameObject tagetLayer = null;
	protected string callbackMessage = string.Empty;

	protected GameObject panelObject = null;
	protected string scrollViewPanelName = string.Empty;

	protected GameObject gridObject = null;
	protected string scrollViewGridName = string.Empty;
	
	protected GameObject[] listItems = null;
	protected string scrollViewItemName = string.Empty;
	
	protected int scrollViewDirection = SCROLLVIEW_DIRECTION_VERTICAL;
	protected int scrollViewItemNum = 0;
	
	/// <summary>
	/// Makes initScrollView run once: a second call returns at once, even with other arguments.
	/// </summary>
	protected bool createdScrollViewItem = false;
	
		
	public virtual void initScrollView( GameObject goTargetLayer,
									    string strCallbackMessage,
										int nScrollViewDirection,
										int nScrollViewItemNum,
										string strScrollViewItemPath,
										string strScrollViewItemName,
										string strScrollViewPanelName,
										string strScrollViewGridName )
	{
		if( this.createdScrollViewItem == true )
		{
			return;
		}
		this.tagetLayer 			= goTargetLayer;
		this.callbackMessage 		= strCallbackMessage;

		this.scrollViewDirection 	= nScrollViewDirection;
		this.scrollViewItemNum 		= nScrollViewItemNum;
		// With zero items the array is empty and every loop below does nothing.
		this.listItems 				= new GameObject[this.scrollViewItemNum];
		
		this.scrollViewPanelName 	= strScrollViewPanelName;
		this.scrollViewGridName 	= strScrollViewGridName;
		// Resources path of the item prefab, e.g. "prefabs/list" and "Item" give
		// "prefabs/list/Item".
		this.scrollViewItemName 	= strScrollViewItemPath + "/" + strScrollViewItemName;
		
		// Find returns null when no active object has the name. bindScrollViewItem then does
		// nothing, and the items stay unparented at scale zero.
		this.panelObject 			= GameObject.Find( this.scrollViewPanelName );
		this.gridObject 			= GameObject.Find( this.scrollViewGridName );
		
		// Must come before binding, because bindScrollViewItem reads the filled listItems.
		this.createScrollViewItem();
		this.bindScrollViewItem();
		
		this.createdScrollViewItem = true;
	}
	
	public virtual void createScrollViewItem()
	{
		for( int i = 0; i < this.scrollViewItemNum; i++ )
		{
			GameObject goItem = Instantiate( Resources.Load( this.scrollViewItemName ) ) as GameObject;
			
			// Zero scale hides the loose item until bindScrollViewItem sets scale 1.
			goItem.transform.localScale = new Vector3( 0.0f, 0.0f, 0.0f );
			goItem.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
			
			this.listItems[i] = goItem;
			
			ScrollViewItem sviScrollViewItem = goItem.GetComponent<ScrollViewItem>();
			if( sviScrollViewItem )
			{
				sviScrollViewItem.parent = this;
			}
			
			// The index is written as text so it can be recovered on a press, e.g. the third item
			// gets "2".
			this.setTextOnScrollViewItem( i, ScrollView.OBJECT_NAME_INDEX, i.ToString() );
		}
	}
	
	public virtual void bindScrollViewItem()
	{
		if( this.panelObject && this.gridObject )
		{
			UIDraggablePanel udPanel = this.panelObject.GetComponent<UIDraggablePanel>();
			UIGrid uiGrid = this.gridObject.GetComponent<UIGrid>();
			
			if( udPanel && uiGrid )
			{
				for( int i = 0; i < this.scrollViewItemNum; i++ )
				{
					this.listItems[i].transform.parent = gridObject.transform;
					this.listItems[i].transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
					
					// Vertical lists grow downward: with cellHeight 100, item 2 sits at y = -200.
					// Horizontal lists grow leftward: with cellWidth 80, item 3 sits at x = -240.
					if( this.scrollViewDirection == ScrollView.SCROLLVIEW_DIRECTION_VERTICAL )
					{
						this.listItems[i].transform.localPosition = new Vector3( 0.0f, -( uiGrid.cellHeight * i ), -1.0f );
					}
					else if( this.scrollViewDirection == ScrollView.SCROLLVIEW_DIRECTION_HORIZONTAL )
					{
						this.listItems[i].transform.localPosition = new Vector3( -( uiGrid.cellWidth * i ), 0.0f, -1.0f );
					}
				
					UIDragPanelContents upcPanelContents = this.listItems[i].GetComponent<UIDragPanelContents>();
					// Every item prefab needs a UIDragPanelContents. Linking it to the panel lets
					// a drag on an item scroll the panel.
					upcPanelContents.draggablePanel = this.panelObject.GetComponent<UIDraggablePanel>();
				}
				
				// Called once, after all items are placed.
				udPanel.ResetPosition();
			}
		}
	}
	
	/// <summary>
	/// Reverses bindScrollViewItem but keeps the objects, so they can be bound again.
	/// </summary>
	public virtual void releaseScrollViewItem()
	{
		if( this.panelObject && this.gridObject )
		{
			UIDraggablePanel udPanel = this.panelObject.GetComponent<UIDraggablePanel>();
			UIGrid uiGrid = this.gridObject.GetComponent<UIGrid>();
			
			if( udPanel && uiGrid )
			{
				for( int i = 0; i < this.scrollViewItemNum; i++ )
				{
					this.listItems[i].transform.parent = null;
					this.listItems[i].transform.localScale = new Vector3( 0.0f, 0.0f, 0.0f );
					this.listItems[i].transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
				
					UIDragPanelContents upcPanelContents = this.listItems[i].GetComponent<UIDragPanelContents>();
					upcPanelContents.draggablePanel = null;
				}
				
				udPanel.ResetPosition();
			}
		}
	}
	
	public virtual void destroyScrollViewItem()
	{
		foreach( GameObject goItem in  this.listItems )
		{
			Destroy( goItem );
		}
	}
	
	public virtual void setTextOnScrollViewItem( int nIndex, string strObjectName, string strText )
	{
		// The search includes the item root itself. It stops at the first object with the name,
		// even if that object has no UILabel.
		Transform[] tfChildren = this.listItems[nIndex].transform.gameObject.GetComponentsInChildren<Transform>();
		foreach( Transform tfChild in tfChildren )
		{
			if( tfChild.gameObject.name.Equals( strObjectName ) )
			{
				UILabel lbNameDynamic = tfChild.gameObject.GetComponent<UILabel>();
				if( lbNameDynamic )
				{
					lbNameDynamic.text = strText;
				}
				
				break;
			}
		}
	}
	
	public virtual void setSpriteOnScrollViewItem( int nIndex, string strObjectName, string strSpriteName )
	{
		Transform[] tfChildren = this.listItems[nIndex].transform.gameObject.GetComponentsInChildren<Transform>();
		foreach( Transform tfChild in tfChildren )
		{
			if( tfChild.gameObject.name.Equals( strObjectName ) )
			{
				UISprite sprDynamic = tfChild.gameObject.GetComponent<UISprite>();
				if( sprDynamic )
				{
					sprDynamic.spriteName = strSpriteName;
				}
				
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Both push methods send the same callbackMessage with the item root. The receiver tells items
	/// apart only through nPushIndex_.
	/// </summary>
	public virtual void pushButtonOnScrollViewItem( GameObject goItemParent )
	{
 		if( this.tagetLayer )
		{
			this.tagetLayer.SendMessage( this.callbackMessage, goItemParent );
		}
	}
	
	public virtual void pushItemOnScrollViewItem( GameObject goItemParent )
	{
		if( this.tagetLayer )
		{
			this.tagetLayer.SendMessage( this.callbackMessage, goItemParent );
		}
	}
	
	
	/// <summary>
	/// Call only after initScrollView, because listItems is null before that.
	/// </summary>
	public virtual void enable()
	{
		if( this.panelObject )
		{
			UIPanel uiPanel = this.panelObject.GetComponent<UIPanel>();
			if( uiPanel )
			{
				uiPanel.enabled = true;
			}
			this.panelObject.SetActive( true );
		}
		if( this.gridObject )
		{
			UIGrid uiGrid = this.gridObject.GetComponent<UIGrid>();
			if( uiGrid )
			{
				uiGrid.enabled = true;
			}
			this.gridObject.SetActive( true );
		}
		foreach( GameObject goItem in  this.listItems )
		{
			goItem.SetActive( true );
		}
	}
	
	public virtual void disable()
	{
		if( this.panelObject )
		{
			UIPanel uiPanel = this.panelObject.GetComponent<UIPanel>();
			if( uiPanel )
			{
				uiPanel.enabled = false;
			}
			this.panelObject.SetActive( false );
		}
		if( this.gridObject )
		{
			UIGrid uiGrid = this.gridObject.GetComponent<UIGrid>();
			if( uiGrid )
			{
				uiGrid.enabled = false;
			}
			this.gridObject.SetActive( false );
		}
		foreach( GameObject goItem in  this.listItems )
		{
			goItem.SetActive( false );
		}
	}
}
