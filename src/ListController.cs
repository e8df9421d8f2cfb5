using UnityEngine;

public class ListController : MonoBehaviour {
	
	public UIScrollList list;
	
	public GameObject listItemPrefab;
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Items carry their 1-based ball number as Data.
	/// </summary>
	void AddBalls() {
			
		Debug.Log("Adding Balls List Items");
		
		AddBalls(listItemPrefab, "Ball 1", 1);
		AddBalls(listItemPrefab, "Ball 2", 2);
		AddBalls(listItemPrefab, "Ball 3", 3);
		AddBalls(listItemPrefab, "Ball 4", 4);
		AddBalls(listItemPrefab, "Ball 5", 5);
		AddBalls(listItemPrefab, "Ball 6", 6);
		AddBalls(listItemPrefab, "Ball 7", 7);
		AddBalls(listItemPrefab, "Ball 8", 8);
		AddBalls(listItemPrefab, "Ball 9", 9);		
		AddBalls(listItemPrefab, "Ball 10", 10);	
	}
	
	//We were running into issues if the creation datas weren't setup before we called Awake/OnEnable/Start on the items, so we'll add all our items
	//and set the Data in the same step
	void AddBalls(GameObject ballListItem, string ballText, int ballData) {	

		// Data is set right after creation, before the item's own startup runs.
		UIListItem newBall = list.CreateItem(ballListItem, ballText);
		
		newBall.Data = ballData;
	}	
}
