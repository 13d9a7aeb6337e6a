/*
 * Shows the icon of the spell after the next one. The image is hidden on GameStarted. It is shown
 * again when InvokerService raises NextNextSpellRandomized, using the sprite whose key matches the
 * spell name. Both handlers are removed in OnDestroy.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Image))]
public class NextNextSpell : MonoBehaviour
{
    private Image image;

    private UIEventsService eventService = UIEventsService.Instance;
    private InvokerService service = InvokerService.Instance;

    public List<StringSprite> AllSpells;

    // Use this for initialization
    void Start()
    {
        image = GetComponent<Image>();
        service.NextNextSpellRandomized += HandleNextNextSpellRandomized;
        service.GameStarted += HandleGameStarted;
    }

    private void HandleNextNextSpellRandomized(KeyValuePair<string, List<InvokerService.Elements>> nextNextSpell)
    {
        // First throws if AllSpells has no entry with the spell's key. The list must therefore
        // have an entry for every spell name the service can produce.
        image.enabled = true;
        //get a sprite
        image.sprite = AllSpells.First(x => x.Key == nextNextSpell.Key).Value;           
    }

    private void HandleGameStarted()
    {
        image.enabled = false;
    }

    void OnDestroy()
    {
        service.NextNextSpellRandomized -= HandleNextNextSpellRandomized;
        service.GameStarted -= HandleGameStarted;
    }
}
