/*
 * Fades the background music in when the pre-game countdown finishes and down when the game ends
 * or is lost, and silences it on stop, all only while MusicEnabled is set. The fade coroutines are
 * started by name so that they can be stopped by name. Each handler stops the opposite fade before
 * starting its own, so at most one runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

/*
 *  This class was required because audio mixer wasn't work properly on ios
 *  Audio Mixer with snapshot was perfect for this purpose
 *  but unity doesn't work properly on ios as it was planned
 */

[RequireComponent(typeof(AudioSource))]
public class PlayBackgroundSound : MonoBehaviour
{
    /// <summary>
    /// A single AudioSource whose volume is the only thing these fades change.
    /// </summary>
    private AudioSource player;

    private InvokerService service = InvokerService.Instance;
    private SaveGameService saveService = SaveGameService.Instance;

    // Use this for initialization
    void Start()
    {
        player = GetComponent<AudioSource>();       
        service.GameEnded += HandleGameFinish;
        service.GameLost += HandleGameFinish;
        service.PreTimerFinished += HandlePreTimerFinish;
        service.GameStopped += HandleGameStop;
    }

    private void HandleGameStop()
    {
        if (saveService.State.MusicEnabled)
        {                    
            // Unity's StopCoroutine(string) stops only coroutines started through the string
            // overload, which is why every start here uses a name. The volume is zeroed without
            // stopping playback.
            this.StopCoroutine("TurnOff");
            this.StopCoroutine("TurnOn");            
            player.volume = 0;
        }
    }

    private void HandlePreTimerFinish(int obj)
    {
        if (saveService.State.MusicEnabled)
        {                    
            // Only TurnOff is stopped here, so a TurnOn still running restarts from its current
            // volume.
            this.StopCoroutine("TurnOff");
            this.StartCoroutine("TurnOn");
        }
    }

    private void HandleGameFinish(int obj)
    {
        if (saveService.State.MusicEnabled)
        {                    
            this.StopCoroutine("TurnOn");
            this.StartCoroutine("TurnOff");
        }
    }

    IEnumerator TurnOff()
    {        
        if (saveService.State.MusicEnabled)
        {            
            // Lowers the volume by 0.015 per frame until it is at most 0.1, so the music keeps
            // playing quietly. From 0.5 this takes 27 frames and ends at about 0.095.
            while (player.volume > 0.1f)
            {                
                player.volume -= 0.015f;
                yield return null;
            }
        }
    }

    IEnumerator TurnOn()
    {
        if (saveService.State.MusicEnabled)
        {            
            // Starts playback if needed before raising the volume.
            if (!player.isPlaying)
            {
                player.Play();
            }            

            // Raises the volume by 0.015 per frame until it reaches 0.5. From 0 this takes 34
            // frames and ends at about 0.51.
            while (player.volume < 0.5f)
            {
                player.volume += 0.015f;
                yield return null;
            }
        }
    }

    void OnDestroy()
    {
        service.GameEnded -= HandleGameFinish;
        service.GameLost -= HandleGameFinish;
        service.PreTimerFinished -= HandlePreTimerFinish;
        service.GameStopped -= HandleGameStop;
    }
}
