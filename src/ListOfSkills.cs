/*
 * Slides the skill list in or out when the info-button event fires, and plays one sound with it.
 * Opening plays the slide forward with the sound from its start. Closing starts the sound 0.32
 * seconds in and plays the slide in reverse.
 */
using UnityEngine;

[RequireComponent(typeof(Animation), typeof(AudioSource))]
public class ListOfSkills : MonoBehaviour
{
    private AudioSource player;
    private Animation animationPlayer;

    private UIEventsService eventService = UIEventsService.Instance;

    private void Start()
    {
        player = GetComponent<AudioSource>();
        animationPlayer = GetComponent<Animation>();

        eventService.InfoButtonClicked += HandleInfoButtonClick;
    }

    /// <summary>
    /// Raises the hide-end event only when the clip was last set to play in reverse, so it stays
    /// silent after an opening slide.
    /// </summary>
    public void HandleHideAnimationEndEvent()
    {
        if (animationPlayer["wikiToRight"].speed == -1)
        {
            eventService.FireWikiAnimationHideEnd();
        }
    }

    private void HandleInfoButtonClick(bool openWiki)
    {
        if (openWiki)
        {
            player.time = 0;
            PlayNormalAnimation();
            player.Play();
        }
        else
        {
            player.time = 0.32f;
            player.Play();
            PlayBackwardAnimation();
        }
        
    }

    private void PlayBackwardAnimation()
    {
        animationPlayer["wikiToRight"].speed = -1;
        animationPlayer["wikiToRight"].time = animationPlayer["wikiToRight"].length;
        animationPlayer.Play("wikiToRight");
    }

    private void PlayNormalAnimation()
    {
        animationPlayer["wikiToRight"].speed = 1;
        animationPlayer["wikiToRight"].time = 0;
        animationPlayer.Play("wikiToRight");
    }

    private void OnDestroy()
    {
        eventService.InfoButtonClicked -= HandleInfoButtonClick;
    }
}
