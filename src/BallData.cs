/*
 * Item record for a ball, adding the material it is drawn with.
 */
using UnityEngine;

public class BallData : ItemData {

	public Material Material {
		get;
		set;
	}
		
	public BallData() : base() {
			
	}
}
