/*
 * Shows one slot of the player's current element sequence, chosen by Index, and hides that slot at
 * the start of each game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class CurrentElement : MonoBehaviour
{
    public List<Sprite> AllElements;
    public int Index;

    private Image image;
    private InvokerService service = InvokerService.Instance;

    private void Start()
    {
        image = GetComponent<Image>();
        service.CurrentElementsUpdated += HandleCurrentElementUpdate;
        service.GameStarted += HandleGameStarted;
    }

    private void HandleGameStarted()
    {
        image.enabled = false;
    }

    private void HandleCurrentElementUpdate(List<InvokerService.Elements> curElements)
    {
        if (curElements.Count <= Index)
        {
            image.enabled = false;
            return;
        }
        image.enabled = true;
        // The enum value is the sprite index (Q 0, W 1, E 2). With elements [W, E], slot 1 shows
        // AllElements[2], and slot 2 is hidden because the count is 2.
        image.sprite = AllElements[(int) curElements[Index]];
    }

    private void OnDestroy()
    {
        service.CurrentElementsUpdated -= HandleCurrentElementUpdate;
        service.GameStarted -= HandleGameStarted;
    }
}
