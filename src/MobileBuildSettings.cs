/*
 * Turns off keyboard autorotation to all four orientations when the object starts; Update does
 * nothing.
 */
using UnityEngine;

public class MobileBuildSettings : MonoBehaviour
{
    void Start()
    {
        iPhoneKeyboard.autorotateToPortrait = false;
        iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
        iPhoneKeyboard.autorotateToLandscapeLeft = false;
        iPhoneKeyboard.autorotateToLandscapeRight = false;
    }

    void Update()
    {

    }
}
