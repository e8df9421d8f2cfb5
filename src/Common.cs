/*
 * Static helpers shared across scenes: one shared random source, recursive activation and renderer
 * toggling over transform hierarchies, local position, scale and rotation setters, score
 * formatting, child lookups, and nested tables of constants and display strings. The recursive
 * helpers walk the transform tree depth first, finishing each child's subtree before its next
 * sibling.
 */
using UnityEngine;
using System;
using System.Linq;

public class Common {

	public static System.Random Rand = new System.Random();
	
	#region Methods
	//Return a random item from an array
	public static object RandomItem(System.Array array) {
		// Next excludes its upper bound, so r runs from 0 to Length-1; for an empty array
		// Next(0,0) returns 0 and GetValue(0) throws.
		int r= Rand.Next(0, array.Length);
		return array.GetValue(r);
	}	
	//Pick a random index into an enum's values
	public static int RandomItem(Type enumType){
	    var values = Enum.GetValues(enumType);
		// Returns an index into the value list, not the enum value; an enum with four members
		// gives 0 to 3.
		return Rand.Next(0, values.Length);
	}

	
	/// <summary>
	/// The object and its whole subtree get the same flag; each child is set here and again as the
	/// parent of the recursive call.
	/// </summary>
	public static void Activate(GameObject parent, bool activate){
		parent.active = activate;
		foreach (Transform child in parent.transform) {
			child.gameObject.active = activate;
			Activate(child.gameObject, activate);
		}			
	}	
	
	public static void Enable(Transform trans, bool enable) {
		Enable (trans.gameObject, enable);
	}
	
	public static void Enable(GameObject go, bool enable){
		// Only renderers are toggled; an object without one is skipped, but its descendants are
		// still reached.
		if (go.renderer != null){
			go.renderer.enabled = enable;
		}
		EnableChildrenOnly( go, enable );
	}
	
	/// <summary>
	/// The parent's own renderer is left untouched; only descendants change.
	/// </summary>
	public static void EnableChildrenOnly(GameObject parent, bool enable) {
		foreach (Transform child in parent.transform) {
			Enable(child, enable);
				
			EnableChildrenOnly(child.gameObject, enable);
		}
	}
	
	/// <summary>
	/// Relative move: local x of 2 with a delta of -0.5 becomes 1.5, while the MoveLocal setters
	/// below replace the named axes and keep the others.
	/// </summary>
	public static void MoveLocalDeltaX(GameObject go, float xDelta) {
		go.transform.localPosition = new Vector3(go.transform.localPosition.x + xDelta, go.transform.localPosition.y, go.transform.localPosition.z);
	}
	
	public static void MoveLocalX(GameObject go, float x) {
		go.transform.localPosition = new Vector3(x, go.transform.localPosition.y, go.transform.localPosition.z);
	}	
	public static void MoveLocalZ(GameObject go, float z) {
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, z);
	}		
	public static void MoveLocalY(GameObject go, float y) {
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, y, go.transform.localPosition.z);
	}
	
	public static void MoveLocalXY(GameObject go, float x, float y) {
		go.transform.localPosition = new Vector3(x, y, go.transform.localPosition.z);
	}	
	
	//Scale XY
	public static void ScaleXY(GameObject go, float factor) {
		// Multiplies the current x and y: a scale of (2,2,1) with factor 1.3 becomes (2.6,2.6,1),
		// whereas SetXYScale sets them outright.
		go.transform.localScale = new Vector3(go.transform.localScale.x * factor, go.transform.localScale.y * factor, go.transform.localScale.z);
	}
	
	//Rotate around Y only
	public static void RotateY(GameObject go, float y) {
		// Replaces the whole local rotation, so any existing X or Z rotation is lost.
		go.transform.localRotation = Quaternion.Euler(0, y, 0);
	}
	
	public static void SetXYScale(GameObject go, float scale) {
		go.transform.localScale = new Vector3(scale, scale, go.transform.localScale.z);
	}	
	
	//Score Format
	public static string FormatScore(int score) {
		// Adds group separators and always shows at least one digit: 12345 gives "12,345" in a
		// culture that uses commas, and 0 gives "0".
		return score.ToString("#,##0");
	}
	
	//Generic finders
    public static T FindComponent<T>(string path) where T : class {
        // GameObject.Find only returns active objects, so an inactive target or a missing
        // component both yield null.
        GameObject go = GameObject.Find(path);
        if (go) {
            return go.GetComponent(typeof(T)) as T;
        }

        return null;
    }
    public static GameObject FindChild(GameObject parent, string name) {
		// Only descendants are searched, never the parent itself, and the first match in
		// depth-first child order wins.
		foreach (Transform child in parent.transform){
			if(child.gameObject.name == name){
				return child.gameObject;
			}
			else {
				GameObject found = Common.FindChild(child.gameObject, name);
				if(found != null){
					return found;
				}
			}
		}

		return null;
    }
    public static T FindComponentInChild<T>(GameObject parent, string childName) where T : class {
		GameObject goChild = Common.FindChild(parent, childName);
		if(goChild != null && goChild.GetComponent(typeof(T)) != null){
			return goChild.GetComponent(typeof(T)) as T;
		}
				
        return null;
    }		
	#endregion
	
	#region Inner Classes
	//Constants
	public static class Const{
		/// <summary>
		/// LockManager uses the entry one past this index, NewBallThresholds[3] = 1200, as the
		/// point total at which Lite builds stop unlocking balls.
		/// </summary>
		public const int UnlockableLiteBallIndex = 2;
		public const float AdDislayYOffset = -2f;
		public const float UnlockDialogDelay = 2.8f;
		public const float SelectedBallScaleFactor = 1.3f;
		
		/// <summary>
		/// Entry i is the point total needed to unlock ball i; 600 points reaches entries 0, 1 and
		/// 2.
		/// </summary>
		public static int[] NewBallThresholds = 
		{0,100,500,1200,2000,3500,4500,9999};

		/// <summary>
		/// LockManager stops at whichever is shorter, this list or the alley list, so only as many
		/// entries are read as there are alleys.
		/// </summary>
		public static int[] NewAlleyThresholds = 
		{0,1000,2000, 9999,9999};
	}
	
	//StringTable
	public static class StringTable{
		public const string StrikeText = "STRIKE!";
		public const string SpareText = "Spare!";
		public const string TurkeyText = "TURKEY!";
		public const string GutterballText = "Gutterball";
		public const string SplitText = "Split";
		
		public const string Scene_Alley_Main = "Alley_1";
		public const string Scene_Alley_Help = "Alley_Help";
		public const string Scene_Menu = "Menu";
		
		public const string Panel_Main = "MainPanel";
		public const string Panel_Scores = "ScoresPanel";
		public const string Panel_Help = "HelpScreen";
	}
	#endregion
}
