/*
 * Plays bowling sounds in response to ball and pin events from Messenger. On each ball respawn it
 * clears a once-per-throw flag and picks an impact sound from the score manager's pin array, and
 * the first pin hit then plays that sound. The cheer, turkey, gutter and miss handlers share
 * playedSoundForThisFrame, so only the first of them to fire after a respawn plays.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public enum PinSound
    {
        Strike,
        Spare,
        Pin
    }

    public AudioClip ballRollingSound;
    public AudioClip strikeSound;
    public AudioClip spareSound;
    public AudioClip pinSound;
    public AudioClip noPinSound;
    public AudioClip missSound;
    public AudioClip turkeySound;
    public AudioClip[] strikeCheers;
    public AudioClip[] spareCheers;
    public bool playCheers = true;
    public AudioClip[] gutterSounds;
    public bool playGutterSounds = true;
    public PinSound soundToPlay;
    private ScoreManager _scoreMgr;
    /// <summary>
    /// Nothing in this class sets it to true, so BallHitsFirstPin plays the chosen clip and PinFell
    /// stays silent.
    /// </summary>
    private bool singlePinSounds = false;
    private bool playedSoundForThisFrame;

    private void Start()
    {
        playedSoundForThisFrame = false;
        _scoreMgr = ScoreManager.Instance;

        if (_scoreMgr == null)
        {
            Debug.LogError("ScoreManager:Not Found");
        }

        Messenger.AddListener(GameEvents.Ball_Rolled, BallRolled);
        Messenger.AddListener(GameEvents.Ball_HitFirstPin, BallHitsFirstPin);
        Messenger.AddListener(GameEvents.Ball_GutterBall, PlayGutterSound);
        Messenger.AddListener(GameEvents.Ball_MissedAllPins, MissedAllPinsSound);
        Messenger<GameObject>.AddListener(GameEvents.Ball_Respawned, BallRespawned);
        Messenger<int>.AddListener(GameEvents.Pin_Fell, PinFell);
        Messenger.AddListener(GameEvents.Pin_Strike, PlayStrikeCheer);
        Messenger.AddListener(GameEvents.Pin_Spare, PlaySpareCheer);
        Messenger.AddListener(GameEvents.Pin_Turkey, PlayTurkeySound);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener(GameEvents.Ball_Rolled, BallRolled);
        Messenger.RemoveListener(GameEvents.Ball_HitFirstPin, BallHitsFirstPin);
        Messenger.RemoveListener(GameEvents.Ball_GutterBall, PlayGutterSound);
        Messenger.RemoveListener(GameEvents.Ball_MissedAllPins, MissedAllPinsSound);
        Messenger<GameObject>.RemoveListener(GameEvents.Ball_Respawned, BallRespawned);
        Messenger<int>.RemoveListener(GameEvents.Pin_Fell, PinFell);
        Messenger.RemoveListener(GameEvents.Pin_Strike, PlayStrikeCheer);
        Messenger.RemoveListener(GameEvents.Pin_Spare, PlaySpareCheer);
        Messenger.RemoveListener(GameEvents.Pin_Turkey, PlayTurkeySound);
    }

    private void BallRespawned(GameObject go)
    {
        playedSoundForThisFrame = false;
        SetSound();
    }

    private void SetSound()
    {
        int pinCount = 0;

        // A null array or one shorter than ten leaves pinCount at 0, which selects PinSound.Pin.
        if (_scoreMgr.pinKDStatus != null && _scoreMgr.pinKDStatus.Length >= 10)
        {
            for (int index = 1; index <= 10; index++)
            {
                // Counts the false entries among the first ten. E.g. seven gives Strike, four to
                // six give Spare, and three or fewer give Pin.
                pinCount += _scoreMgr.pinKDStatus[index - 1] ? 0 : 1;
            }
        }

        if (pinCount > 6)
        {
            soundToPlay = PinSound.Strike;
        }
        else if (pinCount > 3)
        {
            soundToPlay = PinSound.Spare;
        }
        else
        {
            soundToPlay = PinSound.Pin;
        }
        Log.Message("Setting sound to play to : " + soundToPlay);
    }

    private void PlayStrikeCheer()
    {
        // The Length check keeps RandomItem from being asked for an item of an empty array.
        if (!playCheers || strikeCheers.Length == 0 || playedSoundForThisFrame)
        {
            return;
        }

        playedSoundForThisFrame = true;
        var cheer = (AudioClip)Common.RandomItem(strikeCheers);
        SoundManager.PlayAudioClip(cheer);
    }

    private void PlaySpareCheer()
    {
        if (!playCheers || spareCheers.Length == 0 || playedSoundForThisFrame)
        {
            return;
        }

        playedSoundForThisFrame = true;
        var cheer = (AudioClip)Common.RandomItem(spareCheers);
        SoundManager.PlayAudioClip(cheer);
    }

    private void PlayTurkeySound()
    {
        if (!playCheers || turkeySound == null || playedSoundForThisFrame)
        {
            return;
        }

        playedSoundForThisFrame = true;
        SoundManager.PlayAudioClip(turkeySound);
    }


    private void PlayGutterSound()
    {
        if (!playGutterSounds || gutterSounds.Length == 0 || playedSoundForThisFrame)
        {
            return;
        }

        playedSoundForThisFrame = true;
        var gutter = (AudioClip)Common.RandomItem(gutterSounds);
        SoundManager.PlayAudioClip(gutter);
    }

    private void MissedAllPinsSound()
    {
        Log.Message("MissedAllPinsSound");
        // Unlike the other guarded handlers, this one has no enable switch and starts two clips at
        // once.
        if (playedSoundForThisFrame)
        {
            return;
        }

        playedSoundForThisFrame = true;
        SoundManager.PlayAudioClip(noPinSound);
        SoundManager.PlayAudioClip(missSound);
    }

    private void BallRolled()
    {
        SoundManager.PlayAudioClip(ballRollingSound);
    }

    private void BallHitsFirstPin()
    {
        Log.Message("Ball hit first pin");
        if (!singlePinSounds)
        {
            SoundManager.PlayAudioClip(GetAudioClip(soundToPlay));
        }
    }

    private void PinFell(int pinNumber)
    {
        if (singlePinSounds)
        {
            SoundManager.PlayAudioClip(pinSound);
        }
    }

    private AudioClip GetAudioClip(PinSound sound)
    {
        // Any unlisted value falls back to the single-pin clip.
        switch (sound)
        {
            case PinSound.Strike:
                return strikeSound;
            case PinSound.Spare:
                return spareSound;
            case PinSound.Pin:
                return pinSound;
            default:
                return pinSound;
        }
    }
}
