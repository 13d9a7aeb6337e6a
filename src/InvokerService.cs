/*
 * Holds the rules and state of one timed spell-casting game and announces every change through
 * events. The player builds a sliding window of up to three elements. Invoke matches that window
 * to a spell and compares it with the current target, then shifts a two-slot queue of random
 * targets and counts a hit or a mistake. StartGame resets state and starts a four-tick countdown
 * timer, whose end starts a thirty-tick main timer; running out of time raises GameEnded, while
 * three mistakes raise GameLost and reset everything. Timer ticks are passed to
 * Loom.QueueOnMainThread rather than handled in the timer callback itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

public sealed class InvokerService
{
    #region Fields

    private static readonly InvokerService _instance = new InvokerService();

    /// <summary>
    /// The target the player must cast now; randomNextNextSpell is the one shown after it, and it
    /// becomes the target on each shift.
    /// </summary>
    KeyValuePair<string, List<Elements>> randomNextSpell;
    KeyValuePair<string, List<Elements>> randomNextNextSpell;

    private int mistakesCount;

    private Timer timer;
    private Timer preTimer;
    private int timerVal;
    private int preTimerVal;
    private int spellCount;

    #endregion

    #region Props

    /// <summary>
    /// Lists each of the ten unordered three-element combinations exactly once, so any
    /// three-element input matches exactly one spell.
    /// </summary>
    public List<KeyValuePair<string, List<Elements>>> SPELLS = new List
        <KeyValuePair<string, List<Elements>>>()
                {
                    new KeyValuePair<string, List<Elements>>("Cold Snap", new List<Elements>() { Elements.Q, Elements.Q, Elements.Q }),
                    new KeyValuePair<string, List<Elements>>("Ghost Walk", new List<Elements>() { Elements.Q, Elements.Q, Elements.W }),
                    new KeyValuePair<string, List<Elements>>("Ice Wall", new List<Elements>() { Elements.Q, Elements.Q, Elements.E }),
                    new KeyValuePair<string, List<Elements>>("EMP", new List<Elements>() { Elements.W, Elements.W, Elements.W }),
                    new KeyValuePair<string, List<Elements>>("Tornado", new List<Elements>() { Elements.W, Elements.W, Elements.Q }),
                    new KeyValuePair<string, List<Elements>>("Alacrity", new List<Elements>() { Elements.W, Elements.W, Elements.E }),
                    new KeyValuePair<string, List<Elements>>("Sun Strike", new List<Elements>() { Elements.E, Elements.E, Elements.E }),
                    new KeyValuePair<string, List<Elements>>("Forge Spirit", new List<Elements>() { Elements.E, Elements.E, Elements.Q }),
                    new KeyValuePair<string, List<Elements>>("Meteor", new List<Elements>() { Elements.E, Elements.E, Elements.W }),
                    new KeyValuePair<string, List<Elements>>("Deafening Blast", new List<Elements>() { Elements.Q, Elements.W, Elements.E })
                };

    public List<Elements> ActiveElements = new List<Elements>();

    #endregion

    #region Ctor

    public InvokerService()
    {
        mistakesCount = 0;
        spellCount = 0;
        timerVal = 30;
        preTimerVal = 4;

        timer = new Timer(1000) { AutoReset = true };
        preTimer = new Timer(1000) { AutoReset = true };
        preTimer.Elapsed += PreTimerUpdate;
        timer.Elapsed += MainTimerUpdate;
    }

    #endregion

    #region Public methods

    public void CreateElement(Elements newElement)
    {
        // Keeps only the three newest elements: [Q, W, E] followed by Q becomes [W, E, Q].
        if (ActiveElements.Count >= 3)
        {
            ActiveElements.RemoveAt(0);
        }

        ActiveElements.Add(newElement);

        if (CurrentElementsUpdated != null)
        {
            // Subscribers receive the live list itself, not a copy, so they see later changes to
            // it.
            CurrentElementsUpdated(ActiveElements);
        }
    }

    public void Invoke()
    {
        // Matching ignores order by sorting both sides: [E, Q, E] sorts to [Q, E, E], the same as
        // Forge Spirit's [E, E, Q].
        var curCast = SPELLS.Find(x => x.Value.OrderBy(y => y).SequenceEqual(ActiveElements.OrderBy(y => y)));
        // Success is decided before the queue shifts, so the cast is compared with the target that
        // was on screen when it was made.
        bool success = (curCast.Key == randomNextSpell.Key);

        TakeNextRandomSpell();
        TakeNextNextRandomSpell();

        if (SpellCasted != null)
        {
            SpellCasted(curCast);
        }
        if (!success)
        {
            mistakesCount++;
            if (MistakeHappened != null)
            {
                MistakeHappened(mistakesCount);
            }

            // Mistakes accumulate for the whole run, and right casts do not clear them.
            CheckGameIsLost();
        }
        else
        {
            spellCount++;
            if (RightSpellCasted != null)
            {
                RightSpellCasted(spellCount);
            }
        }
    }

    public void StartGame()
    {
        ResetState();
        if (GameStarted != null)
        {
            GameStarted();
        }
        StartTimer();
    }

    public void StopGame()
    {
        ResetState();
        if (GameStopped != null)
        {
            GameStopped();
        }
    }

    #endregion

    #region Private methods

    private void ResetState()
    {
        // Clears the run but leaves both queued targets as they were; StartTimer and the
        // countdown's end reassign them.
        ActiveElements.Clear();
        mistakesCount = 0;
        spellCount = 0;
        timerVal = 30;
        preTimerVal = 4;
        timer.Stop();
        preTimer.Stop();
        if (GameResetted != null)
        {
            GameResetted();
        }
    }

    private void StartTimer()
    {
        if (PreTimerStarted != null)
        {
            PreTimerStarted(preTimerVal);
        }
        preTimer.Start();
        // Draws only the upcoming target here; it becomes the current target when the countdown
        // ends.
        TakeNextNextRandomSpell();
    }

    private void TakeNextRandomSpell()
    {
        randomNextSpell = randomNextNextSpell;
        if (NextSpellRandomized != null)
        {
            NextSpellRandomized(randomNextSpell);
        }
    }

    private void TakeNextNextRandomSpell()
    {
        var rnd = new Random();
        var temp = new KeyValuePair<string, List<Elements>>("", new List<Elements>());

        do
        {
            // Redraws until the result differs from the current target, so the same spell never
            // appears twice in a row. Before the first shift the current key is null, so any draw
            // is accepted.
            temp = SPELLS[rnd.Next(0, SPELLS.Count)];
        }
        while (randomNextSpell.Key == temp.Key);

        randomNextNextSpell = temp;
        if (NextNextSpellRandomized != null)
        {
            NextNextSpellRandomized(randomNextNextSpell);
        }
    }

    private void CheckGameIsLost()
    {
        // GameLost carries the spell count before ResetState zeroes it: a run with 5 right casts
        // and a third mistake reports 5.
        if (mistakesCount >= 3)
        {
            if (GameLost != null)
            {
                GameLost(spellCount);
            }
            ResetState();
        }
    }

    #endregion

    #region Timer events

    private void PreTimerUpdate(object sender, ElapsedEventArgs e)
    {
        // System.Timers.Timer raises Elapsed on a pool thread, so the counter update and events
        // run inside the queued action instead.
        Loom.QueueOnMainThread(() =>
        {
            preTimerVal--;

            if (PreTimerUpdated != null)
            {
                PreTimerUpdated(preTimerVal);
            }

            // Starting from 4, the fourth tick brings the value to 0 and hands over to the main
            // timer, shifting the queued target into place first.
            if (preTimerVal <= 0)
            {
                if (PreTimerFinished != null)
                {
                    PreTimerFinished(preTimerVal);
                }
                preTimer.Stop();
                if (TimerStarted != null)
                {
                    TimerStarted(timerVal);
                }
                TakeNextRandomSpell();
                TakeNextNextRandomSpell();
                timer.Start();
            }
        });
    }

    private void MainTimerUpdate(object sender, ElapsedEventArgs e)
    {
        Loom.QueueOnMainThread(() =>
        {
            timerVal--;

            if (TimerUpdated != null)
            {
                TimerUpdated(timerVal);
            }

            // After 30 ticks the timer stops and GameEnded reports the right casts. Unlike a loss,
            // no reset happens here, so state stays until the next start or stop.
            if (timerVal <= 0)
            {
                if (TimerFinished != null)
                {
                    TimerFinished(timerVal);
                }
                timer.Stop();
                if (GameEnded != null)
                {
                    GameEnded(spellCount);
                }
            }
        });
    }

    #endregion

    #region Events

    public event Action<List<Elements>> CurrentElementsUpdated;
    public event Action<int> MistakeHappened;
    public event Action<int> RightSpellCasted;
    public event Action<KeyValuePair<string, List<Elements>>> NextSpellRandomized;
    public event Action<KeyValuePair<string, List<Elements>>> NextNextSpellRandomized;
    public event Action<KeyValuePair<string, List<Elements>>> SpellCasted;

    public event Action<int> GameLost;
    public event Action<int> TimeOver;
    public event Action GameResetted;
    public event Action GameStarted;
    public event Action GameStopped;
    public event Action<int> PreTimerStarted;
    public event Action<int> PreTimerFinished;
    public event Action<int> PreTimerUpdated;
    public event Action<int> TimerStarted;
    public event Action<int> TimerFinished;
    public event Action<int> TimerUpdated;
    public event Action<int> GameEnded;

    #endregion

    #region Singleton

    public static InvokerService Instance
    {
        get { return _instance; }
    }

    #endregion

    #region Subtypes

    public enum Elements
    {
        Q,
        W,
        E
    }

    #endregion
}
