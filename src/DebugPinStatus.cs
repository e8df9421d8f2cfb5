/*
 * Each frame, fills this object's GUIText with one row of the pin triangle, read from
 * ScoreManager's knockdown flags: a fallen pin shows as X and a standing pin as its number.
 * Setting row to 1, 2, 3 or 4 selects pin 1, pins 2–3, pins 4–6 or pins 7–10.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class DebugPinStatus : MonoBehaviour {
		private ScoreManager scoreMgr;
		public int row = 1;
		// Use this for initialization
		void Start () {
			scoreMgr = ScoreManager.Instance;
		}
	
		// Update is called once per frame
		void Update () {
			pinStatus();
		}
		
		void pinStatus() {
			
			// Row 4 reads index 9, so at least ten flags are required; when the array is null or
			// shorter, the text keeps its last value.
			if (scoreMgr.pinKDStatus != null && scoreMgr.pinKDStatus.Length >= 10) {
				
				switch (row) {
					case 1:
						guiText.text = scoreMgr.pinKDStatus[0] ? "X" : "1";
						break;
					case 2:
						guiText.text = string.Format("{0} {1}",
							scoreMgr.pinKDStatus[1] ? "X" : "2",
							scoreMgr.pinKDStatus[2] ? "X" : "3");
						break;
					case 3:
						guiText.text = string.Format("{0} {1} {2}",
							scoreMgr.pinKDStatus[3] ? "X" : "4",
							scoreMgr.pinKDStatus[4] ? "X" : "5",
							scoreMgr.pinKDStatus[5] ? "X" : "6" );
						
						break;
					case 4:
						guiText.text = string.Format("{0} {1} {2} {3}",
							scoreMgr.pinKDStatus[6] ? "X" : "7",
							scoreMgr.pinKDStatus[7] ? "X" : "8",
							scoreMgr.pinKDStatus[8] ? "X" : "9" ,
							scoreMgr.pinKDStatus[9] ? "X" : "0" );
						break;
					// A row outside 1 to 4 leaves the text untouched.
					default:
						break;
				}
			}
		}
}
