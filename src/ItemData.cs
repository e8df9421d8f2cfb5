/*
 * Base record holding an item's index and display name.
 */
using UnityEngine;

public class ItemData {
	
	public int Index { get; set; }
	public string Name { get; set; }

	public ItemData(){
			
	}
}
