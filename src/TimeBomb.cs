/*
 * Checks for an expiry that sends the player back to the Menu scene. isTimedOut returns false, so
 * IsExpired returns false and loads no scene.
 */
using UnityEngine;

public class TimeBomb : MonoBehaviour
{
    static string menuName = "Menu";

    public static bool IsExpired()
    {
        if (isTimedOut())
        {
            //only load menu level if inside of game level
            if (Application.loadedLevelName != menuName)
            {
                Application.LoadLevel(menuName);
            }

            return true;
        }
        return false;

    }

    public static bool isTimedOut()
    {
        return false;
    }

    void Start() { }

    void Update() { }
}
