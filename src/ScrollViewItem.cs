/*
 * Press handler on each list item. It finds the index label under the parent of the pressed
 * object, parses the label's number into the owning ScrollView's nPushIndex_ and then calls the
 * matching push method with that parent as the item root.
 */
using UnityEngine;

public class ScrollViewItem : MonoBehaviour {

	
	public ScrollView parent = null;
	
	public void pushButton( GameObject goItem )
	{
		Transform[] tfChildren = goItem.transform.parent.gameObject.GetComponentsInChildren<Transform>();
		
		foreach( Transform tfChild in tfChildren )
		{
			if( tfChild.gameObject.name.Equals( ScrollView.OBJECT_NAME_INDEX ) )
			{
				UILabel lbIndex = tfChild.gameObject.GetComponent<UILabel>();
				// A matching name without a label or owner keeps the search going. The loop breaks
				// only after a dispatch.
				if( lbIndex && parent )
				{
					// int.Parse throws FormatException if the label text is not an integer.
					parent.nPushIndex_ = int.Parse( lbIndex.text );
					parent.pushButtonOnScrollViewItem( goItem.transform.parent.gameObject );
					break;
				}
			}
		}
	}
	
	public void pushItem( GameObject goItem )
	{
		Transform[] tfChildren = goItem.transform.parent.gameObject.GetComponentsInChildren<Transform>();
		
		foreach( Transform tfChild in tfChildren )
		{
			if( tfChild.gameObject.name.Equals( ScrollView.OBJECT_NAME_INDEX ) )
			{
				UILabel lbIndex = tfChild.gameObject.GetComponent<UILabel>();
				if( lbIndex && parent )
				{
					parent.nPushIndex_ = int.Parse( lbIndex.text );
					parent.pushItemOnScrollViewItem( goItem.transform.parent.gameObject );
					break;
				}
			}
		}
	}
}
