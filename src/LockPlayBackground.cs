/*
 * Dims the screen and blocks clicks when a run ends by time or by loss, and clears both when the
 * game is stopped.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class LockPlayBackground : MonoBehaviour
{
    private Image backgroundImage;

    private InvokerService service = InvokerService.Instance;

    private void Start()
    {
        backgroundImage = GetComponent<Image>();

        service.GameEnded += HandleGameFinish;
        service.GameLost += HandleGameFinish;
        service.GameStopped += HandleGameStop;
    }

    private void HandleGameStop()
    {
        backgroundImage.color = new Color(0, 0, 0, 0);
        backgroundImage.raycastTarget = false;
    }

    private void HandleGameFinish(int spellCount)
    {
        backgroundImage.raycastTarget = true;
        // Black at 60 percent opacity; with raycastTarget set to true, the image catches input
        // meant for controls beneath it.
        backgroundImage.color = new Color(0, 0, 0, 0.6f);
    }

    private void OnDestroy()
    {
        service.GameEnded -= HandleGameFinish;
        service.GameLost -= HandleGameFinish;
        service.GameStopped -= HandleGameStop;
    }
}
