/*
 * Plays a three-stage pop of a text object. Set maps the chosen in transition, middle animation
 * and out transition to delegates. Play clones the reference object, sets the clone's text and
 * starts the in stage. Each stage passes the next one as its EZAnimation completion delegate: in
 * leads to the middle animation, that leads to the out transition, and KillAfterFading finally
 * destroys the clone. Set must run before Play, which calls _inTrans.
 */
using UnityEngine;

// Animator for a piece of text. 
// Once a text prefab is created, we need to script its transitions. Text can be shown 
// using one of the options for each transition (in, animation, and out)
public class TextAnimator {
    
    public enum PopTransition { Scale, Position };
    public enum PopAnimation { PunchScale, PunchPosition, Shake, Crash };
    
    /// <summary>
    /// The in stage takes no arguments because Play starts it; later stages receive the finished
    /// EZAnimation to get the clone.
    /// </summary>
    delegate void Action();
    
    /// <summary>
    /// _debug is never assigned in this class and stays false; when true, the constructor adds 1 to
    /// every delay and duration.
    /// </summary>
    bool _debug;
        
    float inDelay = 0f;
    float inDuration = .2f;
    
    float bounceDelay = 0f;
    float bounceDuration = .6f;
    
    /// <summary>
    /// Run back to back, the defaults give 0.2 in, 0.6 middle, 0.45 wait and 0.15 out, about 1.4 in
    /// total.
    /// </summary>
    float outDelay = 0.45f;
    float outDuration = .15f;
    
    float yCenter;
    float xCenter;
    float zCenter;
    
    /// <summary>
    /// A positional entry starts 12 units left of centre and a positional exit ends 12 units right,
    /// so the text crosses left to right.
    /// </summary>
    float xInOutDelta = 12f;
    
    GameObject _spriteTextRef;
    GameObject _text;
    string _displayText;
    
    PopTransition _inPopTrans;
    
    Action _inTrans;
    EZAnimation.CompletionDelegate _animTrans;
    EZAnimation.CompletionDelegate _outTrans;
    
    public TextAnimator(GameObject refText) {
        _spriteTextRef = refText;
        // The centre is captured here, so later moves of the reference object do not affect this
        // animator.
        xCenter = _spriteTextRef.transform.position.x;
        yCenter = _spriteTextRef.transform.position.y;
        zCenter = _spriteTextRef.transform.position.z;
        
        if (_debug) {
            inDelay += 1f;
            inDuration += 1f;
            
            bounceDelay += 1;
            bounceDuration += 1;
            
            outDelay += 1;
            outDuration += 1;
        }
    }
    
    // Set it up by setting our values and type of transitions and animations.
    public void Set(string displayText, PopTransition inTransition, PopAnimation animation, PopTransition outTransition)
    {
        _displayText = displayText;
        _inPopTrans = inTransition;

        // The default branches handle values outside the enums, such as a cast int, by falling
        // back to scale for both transitions and to punch scale for the animation.
        switch (inTransition) {
        case PopTransition.Scale:
            _inTrans = ScaleIn;
            break;
        case PopTransition.Position:
            _inTrans = PositionIn;
            break;
        default:
            _inTrans = ScaleIn;
            break;
        }
        
        switch (outTransition) {
        case PopTransition.Scale:
            _outTrans = ScaleOut;
            break;
        case PopTransition.Position:
            _outTrans = PositionOut;
            break;
        default:
            _outTrans = ScaleOut;
            break;
        }
        
        switch (animation) {
        
        case PopAnimation.PunchScale:
            _animTrans = RunPunchScale;
            break;
        case PopAnimation.PunchPosition:
            _animTrans = RunPunchPosition;
            break;
        
        case PopAnimation.Shake:
            _animTrans = RunShake;
            break;
            
        case PopAnimation.Crash:
            _animTrans = RunCrash;
            break;
        default:
            _animTrans = RunPunchScale;
            break;
        }
    }

    public void Play() {
        // The start point must match the in transition: scale grows in place, while position
        // slides in from xCenter - 12.
        if (_inPopTrans == PopTransition.Scale) {
            _text = (GameObject)MonoBehaviour.Instantiate(_spriteTextRef,
                                     new Vector3(xCenter, yCenter, zCenter), Quaternion.identity);   
        } else { 
            _text = (GameObject)MonoBehaviour.Instantiate(_spriteTextRef, 
            new Vector3(xCenter-xInOutDelta, yCenter, zCenter), Quaternion.identity);
        }     

        // The text is set on the clone; the reference object keeps its own text.
        _text.GetComponent<SpriteText>().Text = _displayText;
        
        Common.Enable(_text, true);
        // Animate into place
        _inTrans();
    }
    
    public void RunPunchScale(EZAnimation target)
    {
        // _outTrans sits in the slot where PositionIn passes _animTrans, chaining the out stage
        // after the punch.
        PunchScale.Do(
                    (GameObject)target.GetSubject(), 
                    new Vector3(-1f, -1f, -1f),
                    bounceDuration,
                    bounceDelay, 
                    StartFading,
                    _outTrans
                    );
    }
    
    public void RunPunchPosition(EZAnimation target)
    {
        PunchPosition.Do(
                    (GameObject)target.GetSubject(),
                    new Vector3(5f, 0f, 0f),
                    bounceDuration,
                    bounceDelay,
                    StartFading,
                    _outTrans
                );
    }
    
     public void RunPunchRotation(EZAnimation target)
    {
        PunchRotation.Do(
                (GameObject)target.GetSubject(),
                new Vector3(0f, 0f, 720.0f),
                bounceDuration,
                bounceDelay,
                StartFading,
                _outTrans);
    }
    
    public void RunRotation(EZAnimation target)
    {
        Vector3 amount = new Vector3(360.0f, 360.0f, 360.0f);
        AnimateRotation.Do((GameObject)target.GetSubject(),
                                                        EZAnimation.ANIM_MODE.To,
                                                    amount,
                                                    EZAnimation.linear,
                                                    bounceDuration,
                                                    bounceDelay,
                                                    StartFading, _outTrans);
    }
    
    public void RunShake(EZAnimation target)
    {
        // The shake moves only y, by 0.5 at a rate of 6.
        Vector3 amount = new Vector3(0.0f, 0.5f, 0f);
        float rate = 6;
        
        Shake.Do((GameObject)target.GetSubject(),
                                amount,
                                rate,
                                bounceDuration,
                                bounceDelay,
                                StartFading,
                                _outTrans);
    }
    
    public void RunCrash(EZAnimation target)
    {
        Vector3 amount = new Vector3(1.0f, 1.0f, 0f);
        
        Crash.Do((GameObject)target.GetSubject(),
                                    amount,
                                    bounceDuration,
                                    bounceDelay,
                                    StartFading,
                                    _outTrans);
    }

    // Position for transition in
    public void PositionIn()
    {
        // Only x is animated, back to xCenter; y and z keep the clone's current values.
        Vector3 target = new Vector3(xCenter,
                                      _text.transform.position.y,
                                      _text.transform.position.z);
                          
        AnimatePosition.Do(
                        _text,
                        EZAnimation.ANIM_MODE.To,
                        target,
                        EZAnimation.linear,
                        inDuration,
                        inDelay,
                        StartFading,
                        _animTrans
                        );
    }
    
    /// <summary>
    /// Both out transitions end in KillAfterFading, so the clone is destroyed once it has left.
    /// </summary>
    public void PositionOut(EZAnimation target)
    {
        GameObject go = (GameObject)target.GetSubject();
        
        // The exit target is xCenter + 12, wherever the middle animation left the clone.
        Vector3 dest = new Vector3(xCenter + xInOutDelta,
                                      go.transform.position.y,
                                      go.transform.position.z);
        
        AnimatePosition.Do(
                        go,
                        EZAnimation.ANIM_MODE.To,
                        dest,
                        EZAnimation.linear,
                        outDuration,
                        outDelay,
                        StartFading,
                        KillAfterFading
                        ); 
    }

    // ScaleTrans in
    public void ScaleIn()
    {
        // Grows the clone from zero scale to unit scale.
        Vector3 scale = new Vector3(0.0f, 0.0f, 0.00f);
        Vector3 target = new Vector3(1, 1, 1);
        
        AnimateScale.Do(
                _text,
                EZAnimation.ANIM_MODE.To,
                scale,
                target,
                EZAnimation.linear,
                inDuration,
                inDelay,
                StartFading,
                _animTrans
                );
    }
     
     // ScaleTrans out
     public void ScaleOut(EZAnimation target)
     {
         Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
         Vector3 end = new Vector3(0.0f, 0.0f, 0.0f);

         AnimateScale.Do(
                (GameObject)target.GetSubject(),
                EZAnimation.ANIM_MODE.By,
                scale,
                end,
                EZAnimation.linear,
                outDuration,
                outDelay, 
                StartFading,
                KillAfterFading);
     }
     
    void StartFading(EZAnimation target) {
    }
    
    void DoneFading(EZAnimation target) {
        
    }
    
    // Completion event to kill the current game object when completed.
    void KillAfterFading(EZAnimation target) {
        // A GameObject subject, or a component's GameObject, is destroyed whole; any other subject
        // only logs and the clone stays in the scene.
        object subject = target.GetSubject();
        if (subject is GameObject) {
            MonoBehaviour.Destroy((GameObject)subject);
        } else if (subject is MonoBehaviour) {
            MonoBehaviour.Destroy(((MonoBehaviour)subject).gameObject);
        } else {
           Debug.LogError("NO GO or MonoBehavior found, unable to destroy.");
        }
    }
}
