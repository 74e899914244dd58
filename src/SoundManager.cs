using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene-wide singleton, set in Awake; plays the clip set in the inspector for each SoundId.
/// </summary>
public class SoundManager : MonoBehaviour {
  public static SoundManager instance;

  public AudioSource audioSource;
  public List<Sound> sounds;

  private void Awake() {
    instance = this;
  }

  public void PlaySound(SoundId id) {
    var sound = sounds.Find(s => s.id == id);
    // An id with no clip set plays nothing.
    if (sound == null) return;

    audioSource.clip = sound.clip;
    audioSource.Play();
  }
}

[System.Serializable]
public class Sound {
  public SoundId   id;
  public AudioClip clip;
}
