/*
 * Displays the 3-2-1-0 countdown before a game. Each PreTimerUpdated value from 0 to 3 restarts
 * the tick animation, moves the label to the anchors configured for that value, and colours it.
 * The outline takes the configured colour and the text a darker shade of it. lastTick records
 * whether the value was 0, so the drum sound can choose the final clip. GameStopped stops a
 * running animation and makes the text and outline transparent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform), typeof(AudioSource))]
[RequireComponent(typeof(Text), typeof(Outline), typeof(Animation))]
public class PreTimer : MonoBehaviour
{
    private Text preTimerLabel;
    private Outline outline;
    private Animation tickAnimation;
    private RectTransform rectTransform;
    private AudioSource player;
    /// <summary>
    /// True only after the update for value 0; it is set on every update, including values outside
    /// 0–3.
    /// </summary>
    private bool lastTick;

    private InvokerService service = InvokerService.Instance;

    public AudioClip Drum;
    public AudioClip DrumFinal;

    /// <summary>
    /// Looked up by the countdown value, so they should contain keys 0 to 3.
    /// </summary>
    public List<IntColor> Colors;
    public List<IntPosition> Positions;

    // Use this for initialization
    void Start()
    {
        player = GetComponent<AudioSource>();
        preTimerLabel = GetComponent<Text>();
        outline = GetComponent<Outline>();
        tickAnimation = GetComponent<Animation>();
        rectTransform = GetComponent<RectTransform>();

        service.PreTimerUpdated += HandlePreTimerUpdate;
        service.GameStopped += HandleGameStop;
    }

    private void HandleGameStop()
    {
        //when game stop - stop animation and clear countdown
        if (tickAnimation.isPlaying)
        {
            tickAnimation.Stop();
            // Transparency is applied only when the animation was still playing at stop time.
            preTimerLabel.color = new Color(0f, 0f, 0f, 0);
            outline.effectColor = new Color(0f, 0f, 0f, 0);
        }
    }

    private void HandlePreTimerUpdate(int value)
    { 
        //handle a final countdown
        lastTick = value == 0;
        
        //after the value 0 - don't repeat labe in first frame
        if (value < 4 && value >= 0)
        {
            //if current number countdouwn is playing
            if (tickAnimation.isPlaying)
            {                
                // Stopping first means a new tick always restarts the animation from its
                // beginning.
                tickAnimation.Stop();
            }

            var selectedColor = Colors.FirstOrDefault(x => x.Key == value).Value;

            var selectedPosition = Positions.FirstOrDefault(x => x.Key == value);

            SetNextColor(selectedColor);
            SetNextPosition(selectedPosition.MinValue, selectedPosition.MaxValue);

            //set the actual text
            preTimerLabel.text = value.ToString();

            //and start the animation - fade and Drum sound
            tickAnimation.Play();
        }
    }

    /// <summary>
    /// Example: pure red (1,0,0) becomes HSV (0,1,1), v becomes 0.4, and the text ends up as
    /// (0.4,0,0) while the outline stays bright red. HSVToRGB returns alpha 1, which also makes the
    /// text opaque again after a stop.
    /// </summary>
    private void SetNextColor(Color nextColor)
    {
        outline.effectColor = nextColor;
        float h, s, v;
        Color.RGBToHSV(nextColor, out h, out s, out v);
        //lets decrease brightness
        v *= 0.4f;
        var newColor = Color.HSVToRGB(h, s, v);

        preTimerLabel.color = newColor;
    }

    private void SetNextPosition(Vector2 minValue, Vector2 maxValue)
    {
        rectTransform.anchorMin = minValue;
        rectTransform.anchorMax = maxValue;
        // Zero offsets make the label exactly fill the box between the two anchors.
        rectTransform.offsetMax = new Vector2();
        rectTransform.offsetMin = new Vector2();
    }


    /// <summary>
    /// Uses lastTick as set by the most recent update: DrumFinal after value 0, Drum otherwise.
    /// </summary>
    private void PlayDrumSound()
    {
        if (lastTick)
        {
            //final countdown sound
            player.PlayOneShot(DrumFinal);            
        }
        else
        {
            player.PlayOneShot(Drum);
        }
    }

    void OnDestroy()
    {
        service.PreTimerUpdated -= HandlePreTimerUpdate;
        service.GameStopped -= HandleGameStop;
    }
}
