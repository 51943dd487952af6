/*
 * Plays the game's sounds from one persistent instance that other code reaches through
 * AudioManager.instance, so Awake must run before any caller. Clips are found by a substring of
 * their name and played on a shared one-shot source, on a looping background source, or on
 * distance-banded sources. Each frame, every vehicle engine's volume is recomputed from the
 * nearest distance in its list, and those lists keep their entries until ClearVehicleAudios
 * empties them. PlayFinalSound silences the scene, then plays a win or lose clip after a delay.
 */
using UnityEngine;

[System.Serializable]
public class DistancedAudioSource
{
    public AudioSource audioSource;
    /// <summary>
    /// Upper bound of this band: PlayDistancedSound uses the entry for every distance less than or
    /// equal to it.
    /// </summary>
    public float distance;
    public float volume;
}

[System.Serializable]
public class VehicleEngineAudioSource
{
    public AudioSource audioSource;
    public float maxVolume;
    public float maxDistance = 100;
    /// <summary>
    /// Distances reported for this engine; LateUpdate uses only the smallest, and values at or
    /// beyond maxDistance leave the volume at 0.
    /// </summary>
    public System.Collections.Generic.List<float> distances = new System.Collections.Generic.List<float>();
}

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioSource backgroundAudioSource;
    public AudioSource otherAudioSource;
    public AudioSource playerWalkingSource;
    public AudioSource playerWashAudio;
    public AudioClip[] backgroundClips;
    public AudioClip[] clips;

    public DistancedAudioSource[] distancedAudios;
    public VehicleEngineAudioSource[] vehicleAuidoSources;

    public float volumeInGame = 0.3f;
    public float volumeInMenu = 0.4f;
    public float delayBeforeFinalSound = 0.3f;

    void Awake()
    {
        // The first instance becomes the shared one and survives scene loads; later copies destroy
        // their own GameObject.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    public void ClearVehicleAudios()
    {
        for (int i = 0; i < vehicleAuidoSources.Length; i++)
        {
            vehicleAuidoSources[i].distances.Clear();
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    float tempF;
    void LateUpdate()
    {
        for (int i = 0; i < vehicleAuidoSources.Length; i++)
        {
            if (vehicleAuidoSources[i].distances.Count > 0)
            {
                // Starting from maxDistance caps the nearest distance, so farther readings cannot
                // push the volume below 0.
                tempF = vehicleAuidoSources[i].maxDistance;
                for (int j = 0; j < vehicleAuidoSources[i].distances.Count; j++)
                {
                    if (vehicleAuidoSources[i].distances[j] < tempF)
                    {
                        tempF = vehicleAuidoSources[i].distances[j];
                    }
                }
                // Volume falls linearly with the nearest distance: maxDistance 100, maxVolume 0.8
                // and nearest 25 give (1 - 0.25) * 0.8 = 0.6.
                vehicleAuidoSources[i].audioSource.volume = (1 - tempF / vehicleAuidoSources[i].maxDistance) * vehicleAuidoSources[i].maxVolume;
            }
            else
            {
                // With no readings the engine is muted; lists are not cleared here, so old
                // readings keep their effect until ClearVehicleAudios runs.
                vehicleAuidoSources[i].audioSource.volume = 0;
            }
        }
    }

    public void SetPlayerWalkingSource(bool state)
    {
        if (playerWalkingSource.enabled != state)
        {
            playerWalkingSource.enabled = state;
        }
    }

    public void SetPlayerWashAudio(bool state)
    {
        if (playerWashAudio.enabled != state)
        {
            playerWashAudio.enabled = state;
        }
    }

    public void PlayBackgroundSound(string soundName)
    {
        for (int i = 0; i < backgroundClips.Length; i++)
        {
            // The first clip in array order whose name contains the key is used; with no match the
            // background source is left as it is.
            if (backgroundClips[i].name.Contains(soundName))
            {
                backgroundAudioSource.clip = backgroundClips[i];
                backgroundAudioSource.Play();
                break;
            }
        }
    }

    public void PlayMenuBackgroundSound()
    {
        PlayBackgroundSound("menuMusic");
        backgroundAudioSource.volume = volumeInMenu;
    }

    public void PlayIngameBackgroundSound()
    {
        PlayBackgroundSound("ingame");
        backgroundAudioSource.volume = volumeInGame;
    }

    public void StopBackgroundSound()
    {
        backgroundAudioSource.Stop();
    }

    public void PlaySound(string soundName)
    {
        for (int i = 0; i < clips.Length; i++)
        {
            // Substring matching means a key like "shot" also matches longer names containing it,
            // so array order decides which clip plays.
            if (clips[i].name.Contains(soundName))
            {
                // PlayOneShot lets overlapping effects on the shared source layer instead of
                // cutting each other off.
                otherAudioSource.PlayOneShot(clips[i]);
                break;
            }
        }
    }

    public void PlayTapSound()
    {
        PlaySound("tap");
    }

    public void PlayAttackSound()
    {
        PlaySound("attack");
    }

    public void PlayAddMoneySound()
    {
        PlaySound("add_money");
    }

    public void PlayEatFoodSound()
    {
        PlaySound("eat_food");
    }

    public void PlaySnoreSound()
    {
        PlaySound("snore");
    }

    public void PlayManOuchSound()
    {
        PlaySound("man_ouch");
    }

    public void PlayWomanOuchSound()
    {
        PlaySound("woman_ouch");
    }

    public void PlayObjectHitSound()
    {
        PlaySound("object_hit");
    }

    public void PlayPlayerJump()
    {
        PlaySound("jump");
    }

    bool isFind;
    public void PlayDistancedSound(string soundName, float distance)
    {
        isFind = false;
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name.Contains(soundName))
            {
                // Every band whose distance is at least the given one plays the clip: with bands
                // at 10, 50 and 100, distance 30 plays on the 50 and 100 sources, and 120 plays
                // nothing.
                for (int j = 0; j < distancedAudios.Length; j++)
                {
                    if (distance <= distancedAudios[j].distance)
                    {
                        distancedAudios[j].audioSource.PlayOneShot(clips[i]);
                        distancedAudios[j].audioSource.volume = distancedAudios[j].volume;
                        isFind = true;
                    }
                }
                // The search stops at the first matching clip that reached a band; otherwise later
                // matching clips are tried against the same bands.
                if (isFind)
                    break;
            }
        }
    }

    public void PlayTankExplosionSound(float distance)
    {
        PlayDistancedSound("explosion_at_tank", distance);
    }

    public void PlayPlaneExplosionSound(float distance)
    {
        PlayDistancedSound("explosion_in_air", distance);
    }

    public void PlayShotSound(float distance)
    {
        PlayDistancedSound("shot", distance);
    }

    public void PlayFinalSound(bool isWin)
    {
        // Stops every active AudioSource, background included, before the result clip is
        // scheduled.
        StopAllAudioSource();
        // Invoke looks the method up by name, so PlayWinSound and PlayLoseSound must keep these
        // exact names.
        if (isWin)
            Invoke("PlayWinSound", delayBeforeFinalSound);
        else
            Invoke("PlayLoseSound", delayBeforeFinalSound);
    }

    void PlayWinSound()
    {
        PlaySound("win");
    }

    void PlayLoseSound()
    {
        PlaySound("lose");
    }

    public void StopAllAudioSource()
    {
        // FindObjectsOfType returns only active objects, so sources on inactive objects keep
        // playing.
        AudioSource[] sources = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].Stop();
        }
    }

    void Update()
    {
        // Any left mouse press plays the tap sound, apart from any button listeners.
        if (Input.GetMouseButtonDown(0))
        {
            PlayTapSound();
        }
    }
}
