/*
 * Shows the next spell's icon and turns touches on it into UI events. A press starts a one-shot
 * 500 ms timer, and if it expires it fires NextSpellButtonLongDown. Releasing or leaving the
 * button stops the timer and fires ButtonUp or PointerLeave. The image is hidden on GameStarted
 * and shown with the matching sprite on NextSpellRandomized.
 */
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class NextSpell : MonoBehaviour
{
    private Image image;
    private Timer touchTimer;

    private UIEventsService eventService = UIEventsService.Instance;
    private InvokerService service = InvokerService.Instance;

    public List<StringSprite> AllSpells;

    // Use this for initialization
    void Start()
    {
        // AutoReset is false, so each press can fire the long-down event at most once.
        touchTimer = new Timer(500) { AutoReset = false };
        touchTimer.Elapsed += HandleTimerElapse;
        image = GetComponent<Image>();
        service.NextSpellRandomized += HandleNextSpellRandomized;
        service.GameStarted += HandleGameStarted;
    }

    private void HandleTimerElapse(object sender, ElapsedEventArgs e)
    {
       eventService.FireNextSpellButtonLongDown();        
    }

    //main functionality is the long touch
    public void HandlePointerDown()
    {      
        touchTimer.Start();
    }

    public void HandlePointerUp()
    {
        // Stopping first cancels the long press if the finger lifts within 500 ms. ButtonUp is
        // fired either way, including after a long press has already fired.
        touchTimer.Stop();
        eventService.FireNextSpellButtonUp();
    }
    
    public void HandlePointerExit()
    {
        // Leaving the button also cancels a pending long press before the leave event is fired.
        touchTimer.Stop();
        eventService.FireNextSpellButtonPointerLeave();
    }

    private void HandleGameStarted()
    {
        image.enabled = false;
    }

    private void HandleNextSpellRandomized(KeyValuePair<string, List<InvokerService.Elements>> nextSpell)
    {
        // As with the following icon, First throws if AllSpells lacks the spell's key.
        image.enabled = true;     
        //get a sprite
        image.sprite = AllSpells.First(x => x.Key == nextSpell.Key).Value;        
    }

    void OnDestroy()
    {
        service.NextSpellRandomized -= HandleNextSpellRandomized;
        service.GameStarted -= HandleGameStarted;
    }
}
