/*
 * Plays the background track according to the saved music setting and fades it around gameplay. A
 * change to the saved state starts or stops playback at once. While music is enabled, a
 * play-button event fades the track out when it reports a started game and fades it back in when
 * it reports false, and each fade runs as a per-frame coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class BackgroundSound : MonoBehaviour
{
    private AudioSource player;

    private SaveGameService saveService = SaveGameService.Instance;
    private UIEventsService eventService = UIEventsService.Instance;

    private void Start()
    {
        player = GetComponent<AudioSource>();
        eventService.PlayButtonClicked += HandlePlayButtonClick;
        saveService.StateChanged += HandleStateChange;

        if (saveService.State.MusicEnabled)
        {
            player.Play();
        }
    }

    private void HandleStateChange(SavedGame value)
    {
        if (value.MusicEnabled)
        {
            if (!player.isPlaying)
            {
                player.Play();
            }
        }
        else
        {
            if (player.isPlaying)
            {
                player.Stop();
            }
        }
    }

    private void HandlePlayButtonClick(bool gameStarted)
    {
        if (saveService.State.MusicEnabled)
        {
            if (gameStarted)
            {
                // The coroutines are started by name so they can be stopped by name; stopping the
                // opposite fade first keeps two coroutines from pushing the volume in opposite
                // directions.
                StopCoroutine("TurnOn");
                StartCoroutine("TurnOff");
            }
            else
            {
                StopCoroutine("TurnOff");
                StartCoroutine("TurnOn");
            }
        }
    }

    private IEnumerator TurnOff()
    {
        if (saveService.State.MusicEnabled)
        {
            // Steps down by 0.01 per frame from 0.75, so the fade lasts about 75 frames (roughly
            // 1.25 seconds at 60 frames per second) before playback stops.
            player.volume = 0.75f;
            while (player.volume > 0)
            {
                player.volume -= 0.01f;
                yield return null;
            }
            if (player.isPlaying)
            {
                player.Stop();
            }
        }
    }

    private IEnumerator TurnOn()
    {
        if (saveService.State.MusicEnabled)
        {
            player.volume = 0;
            player.Play();
            while (player.volume < 0.75f)
            {
                player.volume += 0.01f;
                yield return null;
            }
        }
    }

    private void OnDestroy()
    {
        eventService.PlayButtonClicked -= HandlePlayButtonClick;
        saveService.StateChanged -= HandleStateChange;
    }
}
