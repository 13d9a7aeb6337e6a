/*
 * Shows the sprite of a just-cast spell as an overlay on the canvas, and the overlay removes
 * itself after its animation. Start moves the object under the first Canvas found, zeroes its
 * offsets so it fills its anchors, and schedules destruction at the clip length plus 0.1 seconds.
 * A game stop hides the image and lets clicks pass through in the meantime.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class CastedSpell : MonoBehaviour
{
    public Sprite Sprite;

    private Image image;
    private InvokerService service = InvokerService.Instance;

    private void Start()
    {
        transform.SetParent(FindObjectOfType<Canvas>().transform);

        RectTransform rect = GetComponent<RectTransform>();
        rect.offsetMax = new Vector2(0, 0);
        rect.offsetMin = new Vector2(0, 0);

        image = GetComponent<Image>();
        image.sprite = Sprite;

        service.GameStopped += HandleGameStop;

        Destroy(gameObject, GetComponent<Animation>().clip.length + 0.1f);
    }

    private void HandleGameStop()
    {
        image.enabled = false;
        image.raycastTarget = false;
    }

    private void OnDestroy()
    {
        service.GameStopped -= HandleGameStop;
    }
}
