/*
 * Fades the play-screen background and a list of controls in when a game starts, and out when the
 * play button stops it. isShowingCoroutineProcessing is the shared direction flag. Show-element
 * fades abort when it is false, and hide fades abort when it is true, so flipping it in a handler
 * cancels any running fade the other way. Buttons become interactable only after their fade-in
 * finishes and are disabled at once on stop. TimerStarted snaps the background to opaque white.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayBackground : MonoBehaviour
{
    private Image playBackground;
    /// <summary>
    /// When true, fades toward visible are running; when false, fades toward hidden are.
    /// </summary>
    private bool isShowingCoroutineProcessing;

    public List<MaskableGraphic> Controls;

    private InvokerService service = InvokerService.Instance;
    private UIEventsService eventService = UIEventsService.Instance;

    // Use this for initialization
    void Start()
    {        
        playBackground = GetComponent<Image>();
        service.TimerStarted += HandleMainTimerStarted;
        service.GameStarted += HandleGameStart;
        eventService.PlayButtonClicked += HandleGameStopped;
    }

    /// <summary>
    /// The argument is the play button's gameStarted flag at click time, and only false is handled.
    /// </summary>
    private void HandleGameStopped(bool gameStarted)
    {
         //and when game stoppped
        if(!gameStarted)
        {
            // Set before the hides start, so the hides do not abort on their first step and any
            // pending element fade-ins exit on their next step.
            isShowingCoroutineProcessing = false;                  
            // The main background fade quits too when the game is started again.
            StartCoroutine(HideBackground());                

            foreach (var Control in Controls)
            {
                StartCoroutine(HideBackgroundElement(Control));
                //and disabled buttons
                var btn = Control.GetComponent<Button>();
                if(btn != null)
                {
                    btn.interactable = false;
                }
            }              
        }
    }

    /// <summary>
    /// The int argument is ignored.
    /// </summary>
    private void HandleMainTimerStarted(int obj)
    {
        playBackground.color = new Color(1,1,1,1);
    }

    private void HandleGameStart()
    {
        // Set before the fades start, which cancels any hide still in progress at its next step.
        isShowingCoroutineProcessing = true;
        //set game background
        StartCoroutine(ShowBackground());

        foreach (var Control in Controls)
        {
            //background elements also
            StartCoroutine(ShowBackgroundElement(Control, () =>
            {
                //and enable buttons
                var btn = Control.GetComponent<Button>();
                if (btn != null)
                {
                    btn.interactable = true;
                }
            }));
        }
    }

    //pretty visual effect
    private IEnumerator ShowBackgroundElement(MaskableGraphic element, System.Action callbackAfter)
    {        
        // Starts from the current colour, so an interrupted fade continues from whatever alpha it
        // reached. At 0.02 per frame, a full fade takes about 50 frames.
        Color startColor = element.color;
        Color targetColor = new Color(element.color.r, element.color.g, element.color.b, 1);

        for (float t = 0; t <= 1; t += 0.02f)
        {
            if (!isShowingCoroutineProcessing)
            {
                yield break;
            }
            element.color = Color.LerpUnclamped(startColor, targetColor, t);
            yield return new WaitForEndOfFrame();
        }

        // The callback and raycast enabling run only if the fade finishes, not when it is aborted
        // by the flag.
        if(callbackAfter != null)
        {
            callbackAfter();
        }
        element.raycastTarget = true;
    }
    //and hiding
    private IEnumerator HideBackgroundElement(MaskableGraphic element)
    {
        // Raycasts are turned off at once so a fading control stops taking clicks straight away.
        element.raycastTarget = false;
        Color startColor = element.color;
        Color targetColor = new Color(element.color.r, element.color.g, element.color.b, 0);

        for (float t = 0; t <= 1; t += 0.02f)
        {
            if (isShowingCoroutineProcessing)
            {
                yield break;
            }

            element.color = Color.LerpUnclamped(startColor, targetColor, t);
        
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// This fade has no flag check and always runs its full course toward opaque dark grey (0.4).
    /// Raycasts are enabled first so the background blocks clicks on what lies behind it.
    /// </summary>
    private IEnumerator ShowBackground()
    {
        playBackground.raycastTarget = true;
        Color startColor = playBackground.color;
        Color targetColor = new Color(0.4f, 0.4f, 0.4f, 1);

        for (float t = 0; t <= 1; t += 0.02f)
        {
            playBackground.color = Color.LerpUnclamped(startColor, targetColor, t);

            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator HideBackground()
    {
        Color startColor = playBackground.color;
        Color targetColor = new Color(playBackground.color.r, playBackground.color.g, playBackground.color.b, 0);

        for (float t = 0; t <= 1; t += 0.02f)
        {
            if (isShowingCoroutineProcessing)
            {
                yield break;
            }

            playBackground.color = Color.LerpUnclamped(startColor, targetColor, t);

            yield return new WaitForEndOfFrame();
        }
        // Reached only when the fade-out completes; an aborted hide leaves raycasts on.
        playBackground.raycastTarget = false;
    }  

    void OnDestroy()
    {
        service.TimerStarted -= HandleMainTimerStarted;
        service.GameStarted -= HandleGameStart;
        eventService.PlayButtonClicked -= HandleGameStopped;
    }
}
