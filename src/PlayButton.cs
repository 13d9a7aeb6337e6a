/*
 * Play/stop toggle button. gameStarted mirrors the service's GameStarted and GameStopped events. A
 * click starts or stops the game, plays the horn or stops the source, runs the matching animation,
 * and then fires PlayButtonClick with the flag. The button hides and disables itself when the info
 * button opens the wiki, and comes back when the wiki's hide animation ends. A replay click plays
 * the horn.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[RequireComponent(typeof(Animation), typeof(Image), typeof(AudioSource))]
public class PlayButton : MonoBehaviour
{
    private Animation animationPlayer;
    /// <summary>
    /// Changed only by the service events subscribed in Start, never by the click handler itself.
    /// </summary>
    private bool gameStarted;
    private AudioSource player;
    private Button button;
    private Image image;

    private InvokerService service = InvokerService.Instance;
    private UIEventsService eventService = UIEventsService.Instance;

    public AudioClip Horn;

    // Use this for initialization   
    void Start()
    {
        image = GetComponent<Image>();
        button = GetComponent<Button>();
        player = GetComponent<AudioSource>();
        animationPlayer = GetComponent<Animation>();
        service.GameStarted += () =>
        {
            gameStarted = true;
        };
        service.GameStopped += () =>
        {
            gameStarted = false;
        };

        eventService.ReplayButtonClicked += HandleReplayButtonClick;
        eventService.InfoButtonClicked += HandleInfoButtonClick;
        eventService.WikiAnimationHideEnded += HandleWikiHideAnimationEnd;
    }

    private void HandleWikiHideAnimationEnd()
    {
        button.interactable = true;
        image.enabled = true;
    }

    /// <summary>
    /// Only the opening case is handled; closing the wiki relies on WikiAnimationHideEnded to
    /// restore the button.
    /// </summary>
    private void HandleInfoButtonClick(bool openWiki)
    {
        if(openWiki)
        {
            button.interactable = false;
            image.enabled = false;
        }
    }

    private void HandleReplayButtonClick()
    {
        PlayHorn();
    }

    public void HandleClick()
    {        
        //game was not started - so start it
        if (!gameStarted)
        {
            service.StartGame();          
            PlayHorn();
            animationPlayer.Play("playToTop");
        }
        else
        {
            service.StopGame();
            //stop play song
            if (player.isPlaying)
            {
                player.Stop();
            }
            animationPlayer.Play("playToBot");
        }

        // The flag is changed only by the service events, so the value sent depends on whether
        // StartGame or StopGame raised them before this line. PlayBackground treats false as
        // "stopped".
        eventService.FirePlayButtonClick(gameStarted);
    }

    /// <summary>
    /// Stops whatever the source is playing if isPlaying is true, then plays Horn once at a volume
    /// scale of 0.4.
    /// </summary>
    private void PlayHorn()
    {
        if (player.isPlaying)
        {
            player.Stop();
        }           
        player.PlayOneShot(Horn, 0.4f);
    }

    void OnDestroy()
    {
        eventService.ReplayButtonClicked -= HandleReplayButtonClick;
        eventService.InfoButtonClicked -= HandleInfoButtonClick;
        eventService.WikiAnimationHideEnded -= HandleWikiHideAnimationEnd;
    }
}
