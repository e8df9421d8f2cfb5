/*
 * Item record for an alley; it adds nothing to ItemData's index and name.
 */
using UnityEngine;

public class AlleyData : ItemData {

	public AlleyData() : base() {
			
	}
}
