/*
 * Shows a loading overlay with a spinning indicator while at least one caller has an open loading
 * request. StartLoading and FinishLoading move a static counter up and down, and each caller must
 * pair them. The overlay is shown on each start and hidden only when the counter returns to zero,
 * and Awake registers the scene's instance for the static accessor.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScript : MonoBehaviour
{
    private static LoadingScript _instance = null;
    public Image LoadingBackground;
    public Image LoadingIndicator;

    /// <summary>
    /// Static, so the count is shared by every caller: Start, Start, Finish leaves 1 and keeps the
    /// overlay shown.
    /// </summary>
    private static int requestedLoadings;
    private bool animationPlaying = false;
    private Coroutine animationCoroutine;

    public static LoadingScript Instance
    {
        get
        {
           return _instance ?? new LoadingScript();
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    public void StartLoading()
    {
        requestedLoadings++;
        if (LoadingBackground != null && LoadingIndicator != null)
            SetLoadingEnability(true);
    }

    public void FinishLoading()
    {
        requestedLoadings--;
        if (LoadingBackground != null && LoadingIndicator != null && requestedLoadings == 0)
            SetLoadingEnability(false);
    }

    private void SetLoadingEnability(bool enable)
    {
        LoadingBackground.enabled = enable;
        LoadingIndicator.enabled = enable;
        if (enable)
        {
            // The flag stops a second rotation coroutine from starting.
            if (!animationPlaying)
            {
                animationPlaying = true;
                animationCoroutine = StartCoroutine(TurnAnimation(0.1f));
            }
        }
        else
        {
            if (animationPlaying)
            {
                animationPlaying = false;
                if (animationCoroutine != null)
                {
                    StopCoroutine(animationCoroutine);
                    animationCoroutine = null;
                }
            }
        }
    }

    private IEnumerator TurnAnimation(float stepTime)
    {
        while (true)
        {
            // Turning by -45 degrees every 0.1 real seconds gives a clockwise full turn in 0.8
            // seconds, unaffected by time scale.
            LoadingIndicator.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, -45));
            yield return new WaitForSecondsRealtime(stepTime);
        }
    }
}
