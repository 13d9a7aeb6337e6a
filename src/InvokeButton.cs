/*
 * Drives the invoke button. It casts the current three elements when play is unlocked, spawns a
 * spell overlay for every cast the game service reports, and gives press and release feedback
 * through scale and sound.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class InvokeButton : MonoBehaviour
{
    public AudioClip PointerDown;
    public AudioClip InvokeSound;
    public AudioClip Silence;

    public List<StringSprite> AllSpells;

    public GameObject CastedSpellPrefab;

    private AudioSource player;

    private RectTransform rectTransform;

    private InvokerService service = InvokerService.Instance;

    /// <summary>
    /// True only between the end of the pre-game countdown and the next game start, end or loss.
    /// </summary>
    private bool buttonsUnlocked;

    private void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        player = GetComponent<AudioSource>();
        service.SpellCasted += HandleSpellCasted;
        service.PreTimerFinished += a => { buttonsUnlocked = true; };
        service.GameEnded += a => { buttonsUnlocked = false; };
        service.GameLost += a => { buttonsUnlocked = false; };
        service.GameStarted += () => { buttonsUnlocked = false; };
    }

    public void HandleClick()
    {
        // Both checks are needed: taps during the countdown or after a run are ignored, and so are
        // taps with fewer than three elements.
        if (buttonsUnlocked && service.ActiveElements.Count == 3)
        {
            service.Invoke();
        }
    }

    private void HandleSpellCasted(KeyValuePair<string, List<InvokerService.Elements>> spell)
    {
        GameObject temp = Instantiate(CastedSpellPrefab);
        CastedSpell s = temp.GetComponent<CastedSpell>();
        // First throws if no entry's Key equals the spell name, so AllSpells needs one entry for
        // each spell name.
        s.Sprite = AllSpells.First(x => x.Key == spell.Key).Value;
    }

    public void HandlePointerDown()
    {
        rectTransform.localScale = new Vector3(1.15f, 1.15f);
        player.PlayOneShot(PointerDown, 0.35f);
    }
    
    public void HandlePointerUp()
    {
        rectTransform.localScale = new Vector3(1f, 1f);

        // Repeats HandleClick's own conditions, so the invoke sound plays only when those
        // conditions hold.
        if (buttonsUnlocked)
        {
            if (service.ActiveElements.Count == 3)
            {
                player.PlayOneShot(InvokeSound, 0.9f);
            }
            else
            {
                player.PlayOneShot(Silence, 0.4f);
            }
        }
        else
        {
            player.PlayOneShot(Silence, 0.4f);
        }
    }

    private void OnDestroy()
    {
        service.SpellCasted -= HandleSpellCasted;
    }
}
