using UnityEngine;

/// <summary>
/// Background music and sound effects, at the volumes kept in SLControl.
/// </summary>
public class MusicControl : MonoBehaviour
{
    public AudioSource bgMusic;
    public AudioSource soundEffect;
    public AudioClip[] soundEffects = new AudioClip[16];

    void Update()
    {
        bgMusic.volume = SLControl.bgMusicVolume;
    }

    public void playSoundEffectbn(int i)
    {
        soundEffect.PlayOneShot(soundEffects[i], SLControl.yxMusicVolume);
    }
}
