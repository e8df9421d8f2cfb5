/*
 * Plays clips as fire-and-forget sounds. Each call makes a temporary GameObject with an
 * AudioSource, plays the clip and destroys the object after the clip's length, so the clip must
 * not be null.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static AudioSource PlayAudioClip(AudioClip clip)
    {
        return PlayAudioClip(clip, new Vector3(0, 0, 0), 1.0f);
    }

    public static AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
    {
        GameObject audioGameObject = new GameObject("One shot audio");
        audioGameObject.transform.position = position;

        AudioSource source = (AudioSource)audioGameObject.AddComponent(typeof(AudioSource));
        source.clip = clip;
        source.volume = volume;
        // With minDistance 500, the sound stays at full volume within 500 units of its position.
        source.minDistance = 500;
        source.Play();

        Destroy(audioGameObject, clip.length);
        return source;
    }
}
