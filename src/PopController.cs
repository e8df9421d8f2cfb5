using UnityEngine;

// PopController shows each pop when we find out we have a strike, a spare, or a turkey.
// Pops look like they are flying in from off-screen, hold for a second in the middle, and then
// fly off screen again.
public class PopController : MonoBehaviour {

    ScoreManager       _scoreMgr;
   
    // Our reference item that needs to be cloned for each message.
    public GameObject 	spriteTextRef;
   
    // Use this for initialization
    void Start () {
        _scoreMgr = ScoreManager.Instance;
        
        if (_scoreMgr == null) {
          Debug.LogError("ScoreManager:Not Found");
        }
      
        Messenger.AddListener(GameEvents.Pin_Strike, ShowStrikePop);
        Messenger.AddListener(GameEvents.Pin_Spare, ShowSparePop);
        Messenger.AddListener(GameEvents.Pin_Turkey, ShowTurkeyPop);
        // Each listener is removed in OnDestroy.
        Messenger.AddListener(GameEvents.Ball_GutterBall, ShowBallGutter);
    }
    
    void OnDestroy() {
      Debug.Log("PopController:OnDestroy");
      Messenger.RemoveListener(GameEvents.Pin_Strike, ShowStrikePop);
      Messenger.RemoveListener(GameEvents.Pin_Spare, ShowSparePop);
      Messenger.RemoveListener(GameEvents.Pin_Turkey, ShowTurkeyPop);
      Messenger.RemoveListener(GameEvents.Ball_GutterBall, ShowBallGutter);
    }
    
    void ShowBallGutter() {
      Log.Message("Roll Complete - showing Gutterball Pop.");
      // The gutter message is drawn 5 units lower than the others.
      ShowPop(Common.StringTable.GutterballText, -5.0f);
    }
    
    void ShowTurkeyPop() {
      Log.Message("Roll Complete - showing Turkey Pop.");
      ShowPop(Common.StringTable.TurkeyText);
    }
    
    void ShowStrikePop() {
       Log.Message("Roll Complete - showing Strike Pop.");
       ShowPop(Common.StringTable.StrikeText);
    }
    
    void ShowSparePop() {
      Log.Message("Roll Complete - showing Spare Pop.");
      ShowPop(Common.StringTable.SpareText);
    }
    
    /// <summary>
    /// A zero offset leaves the reference where it is.
    /// </summary>
    void ShowPop(string text) {
      ShowPop(text, 0f);
    }

    // Shows the text in a random in, random animation, and random out transition.
    void ShowPop(string text, float yOffset) {
       Log.Message("Showing Pop:" + text);
       
       // Temporarily adjust the position so we can line up the strings
      
       if (yOffset != 0f) {
          spriteTextRef.transform.position = new Vector3(spriteTextRef.transform.position.x, 
                                                                    spriteTextRef.transform.position.y + yOffset, 
                                                                    spriteTextRef.transform.position.z);
       }
       // Create a new TextAnimator and set it up using random effects. 
       TextAnimator ta = new TextAnimator(spriteTextRef);
       
       // In, animation and out are picked independently, so in and out may match. The random ints
       // are cast to the enums; Set falls back to Scale and PunchScale for any value outside them.
       TextAnimator.PopTransition inPopTrans = (TextAnimator.PopTransition)Common.RandomItem(typeof(TextAnimator.PopTransition));
       TextAnimator.PopTransition outPopTrans = (TextAnimator.PopTransition)Common.RandomItem(typeof(TextAnimator.PopTransition));
       TextAnimator.PopAnimation popAnim = (TextAnimator.PopAnimation)Common.RandomItem(typeof(TextAnimator.PopAnimation));
       
       Log.Format("inTran:{0}({3}), anim:{1}({4}), outTran:{2}({5})", 
                    inPopTrans, popAnim, outPopTrans,
                    (int)inPopTrans, (int)popAnim, (int)outPopTrans);
       
       ta.Set(text,
                    inPopTrans,
                    popAnim,
                    outPopTrans);
                 
       ta.Play();
       
       if (yOffset != 0f) { 
          // Reset offset
          spriteTextRef.transform.position = new Vector3(spriteTextRef.transform.position.x, 
                                                                    spriteTextRef.transform.position.y - yOffset, 
                                                                    spriteTextRef.transform.position.z);
       }
    }
    
    // Update is called once per frame
    void Update () {
    }
}
