/*
 * Toggles the saved music setting and shows a matching sprite. A click flips
 * SaveGameService.State.MusicEnabled and saves the state through SaveToCloud. The sprite changes
 * only when the service raises StateChanged, not directly on click. The handler is removed in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour
{
    private Image image;
    /// <summary>
    /// Read when the field is initialised, so SaveGameService.Instance must already exist when this
    /// component is created.
    /// </summary>
    private SaveGameService saveService = SaveGameService.Instance;

    public Sprite MusicOn;
    public Sprite MusicOff;

    // Use this for initialization
    void Start()
    {
        image = GetComponent<Image>();
        saveService.StateChanged += HandleStateChange;
    }

    /// <summary>
    /// Both branches change the same shared State object and then save it.
    /// </summary>
    public void HandleClick()
    {
        if (saveService.State.MusicEnabled)
        {
            saveService.State.MusicEnabled = false;
            saveService.SaveToCloud(saveService.State);
        }
        else
        {
            saveService.State.MusicEnabled = true;
            saveService.SaveToCloud(saveService.State);
        }
    }

    /// <summary>
    /// Sets the sprite from the state the service passes in, not from the local click.
    /// </summary>
    private void HandleStateChange(SavedGame value)
    {
        if(value.MusicEnabled)
        {
            image.sprite = MusicOn;
        }
        else
        {
            image.sprite = MusicOff;
        }
    }

    void OnDestroy()
    {
        saveService.StateChanged -= HandleStateChange;
    }
}
