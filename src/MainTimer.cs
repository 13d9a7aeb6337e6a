/*
 * Shows a countdown from the shared InvokerService in this object's UI Text and plays warning
 * beeps near the end. Start caches the components and subscribes to TimerUpdated and GameStarted,
 * and OnDestroy removes the same handlers.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text), typeof(AudioSource))]
public class MainTimer : MonoBehaviour {
    public AudioClip Beep;
    public AudioClip FinalBeep;
    private Text mainTimerLabel;
    private AudioSource player;

    private InvokerService service = InvokerService.Instance;

    private void Start() {
        player = GetComponent<AudioSource>();
        mainTimerLabel = GetComponent<Text>();

        service.TimerUpdated += HandleTimerUpdate;
        service.GameStarted += HandleGameStart;
    }

    private void HandleGameStart() {
        mainTimerLabel.text = "30";
    }

    private void HandleTimerUpdate(int value) {
        mainTimerLabel.text = value.ToString();

        // Values 4 down to 1 play the short beep and 0 plays the final beep, so 5 or more stays
        // silent.
        if (value < 5 && value > 0) {
            player.PlayOneShot(Beep, 0.8f);
        }

        if (value == 0) {
            player.PlayOneShot(FinalBeep, 0.9f);
        }

    }

    private void OnDestroy() {
        service.TimerUpdated -= HandleTimerUpdate;
        service.GameStarted -= HandleGameStart;
    }
}
