/*
 * Holds test actions for a lab scene: coroutine ordering, wiping PlayerPrefs, a text pop animation
 * and saving a random score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LabController : MonoBehaviour {

    public TextAnimator.PopAnimation popAnim;
    public TextAnimator.PopTransition popTranIn;
    public TextAnimator.PopTransition popTranOut;

    public GameObject spriteTextRef;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Yields each successive power: Power(2, 3) gives 2, 4, 8, and an exponent of zero or less
    /// yields nothing.
    /// </summary>
    IEnumerable Power(int number, int exponent)
    {
        int counter = 0;
        int result = 1;
        while (counter++ < exponent)
        {
            result = result * number;
            yield return result;
        }
    }

    IEnumerator HandleEndOfGame()
    {
        Debug.Log("ShowDialog 1");

        Debug.LogWarning("yielding HandleEndOfGame");
        yield return 1;

        Debug.Log("ShowDialog 2");

        Debug.LogWarning("yielding HandleEndOfGame");
        yield return 2;
    }

    void Test()
    {
        Debug.LogWarning("Test Clicked");

        // StartCoroutine runs HandleEndOfGame up to its first yield at once, so "ShowDialog 1"
        // logs before the line below and the rest resumes on a later frame.
        StartCoroutine(HandleEndOfGame());

        Debug.LogError("IN MIDDLE OF Handle");
        Messenger.Broadcast(GameEvents.Game_EndGame);
    }

    void DeleteAllPlayerPrefs()
    {
        Debug.Log("Deleting all PlayerPrefs");
        PlayerPrefs.DeleteAll();
    }

    void ShowPop()
    {
        TextAnimator ta = new TextAnimator(spriteTextRef);
        // The text pops in, animates and pops out using the three animation settings assigned on
        // the component.
        ta.Set("Strike!", popTranIn, popAnim, popTranOut);
        ta.Play();
    }

    void SaveScore()
    {
        int score = Common.Rand.Next(10, 300);
        Log.Format("Saving score : {0}", score);
        PrefsManager.SaveScore(score);
    }
}
