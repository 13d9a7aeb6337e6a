/*
 * Drives one numbered mistake marker. When the shared InvokerService reports a mistake whose
 * number equals Number, it plays the Wrong clip and its attached animation. When the game stops,
 * it halts the animation and hides the image. Start subscribes both handlers and OnDestroy removes
 * them.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image), typeof(Animation), typeof(AudioSource))]
public class Mistake : MonoBehaviour {

    public AudioClip Wrong;
    public int Number;
    private Image image;
    private Animation animationPlayer;
    private AudioSource player;

    private InvokerService service = InvokerService.Instance;

    // Use this for initialization
    void Start() {
        player = GetComponent<AudioSource>();
        image = GetComponent<Image>();
        animationPlayer = GetComponent<Animation>();

        service.MistakeHappened += HandleMistakeHappens;
        service.GameStopped += HandleGameStop;
    }

    private void HandleGameStop() {
        if (animationPlayer.isPlaying)
        {
            animationPlayer.Stop();
        }
        // Only the alpha is set to zero, so the image keeps its RGB but becomes fully transparent.
        image.color = new Color( image.color.r, image.color.g, image.color.b, 0);
    }

    private void HandleMistakeHappens(int mistakeNumber) {
        // Every marker receives every mistake event, so this check picks the single matching one.
        if (Number == mistakeNumber) {
            player.PlayOneShot(Wrong);
            animationPlayer.Play();
        }
    }

    void OnDestroy() {
        service.MistakeHappened -= HandleMistakeHappens;
        service.GameStopped -= HandleGameStop;
    }
}
