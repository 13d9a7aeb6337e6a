/*
 * Builds a game's UI in code as named game objects with components and placeholder assets, and
 * turns text commands into player input. The constructor creates every object through Make or
 * Button, which record it by name, and sets the fields the scripts read. Run splits a command line
 * and passes it to Tap, Wait, Show or Press. Tap uses Reachable, which walks DrawOrder and
 * Stretched, to decide whether anything covers the target, then calls a handler from the pointer
 * map or the Button's onClick. Show prints every object in DrawOrder that has something to report,
 * then the GUI.Drawn entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene as its scene file would make it, every object named so that a command can tap
/// it, and the commands that stand for the player: taps, waits and a look at the screen.
/// </summary>
public sealed class Scene
{
    /// <summary>
    /// Holds each object made through Make, keyed by its name. Making a second object with the same
    /// name replaces the entry, so commands reach only the later one.
    /// </summary>
    private readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    /// <summary>
    /// The pointer handlers that the scene's event triggers call, by object and event.
    /// </summary>
    private readonly Dictionary<string, Action> pointer = new Dictionary<string, Action>();

    /// <summary>
    /// Parent of the top-level UI objects. Its children are drawn in the order they were added, so
    /// objects made later in the constructor lie above earlier ones.
    /// </summary>
    private readonly Transform canvas;

    /// <summary>
    /// The order of the Make calls sets the drawing order that Reachable and Show depend on. For
    /// example, LockPlayBackground is made after PlayBackground, so it lies above PlayBackground
    /// and every control under it. Play is made after both, so it lies above them.
    /// </summary>
    public Scene()
    {
        // Has no parent, so it is a root. DrawOrder lists it and then everything under it.
        this.canvas = this.Make("Canvas", null, typeof(Canvas)).transform;
        this.Make("Loom", null, typeof(Loom));
        LoadingScript loading = this.Make("Loading", null, typeof(LoadingScript)).GetComponent<LoadingScript>();
        AudioSource menuMusic = this.Make("BackgroundSound", null, typeof(BackgroundSound)).GetComponent<AudioSource>();
        menuMusic.clip = Asset<AudioClip>("MenuMusic");
        menuMusic.loop = true;
        AudioSource gameMusic = this.Make("PlayBackgroundSound", null, typeof(PlayBackgroundSound)).GetComponent<AudioSource>();
        gameMusic.clip = Asset<AudioClip>("GameMusic");
        gameMusic.loop = true;
        gameMusic.volume = 0;
        this.Make("AchievementsGoogle", null, typeof(AchievementsGoogle));

        StatisticsButton statistics = this.Button("Statistics", this.canvas, typeof(StatisticsButton), typeof(SoundButtonBase)).GetComponent<StatisticsButton>();
        statistics.AchievementButton = this.SocialButton("Achievements", statistics, typeof(AchievementButton));
        statistics.LeaderboardButton = this.SocialButton("Leaderboard", statistics, typeof(LeaderboardButton));
        MusicButton music = this.Button("Music", this.canvas, typeof(MusicButton), typeof(SoundButtonBase)).GetComponent<MusicButton>();
        music.MusicOn = Asset<Sprite>("MusicOn");
        music.MusicOff = Asset<Sprite>("MusicOff");
        music.GetComponent<Image>().sprite = music.MusicOn;
        this.Make("ListOfSkills", this.canvas, typeof(Image), typeof(ListOfSkills)).GetComponent<AudioSource>().clip = new AudioClip { name = "Slide", length = 0.6f };
        // The only clip is registered by name with no default clip. Its event at time 0 calls
        // HandleHideAnimationEndEvent as soon as the clip starts.
        Animate(this.objects["ListOfSkills"], null, Clip("wikiToRight", 0.5f, null, new AnimationEvent { time = 0, functionName = "HandleHideAnimationEndEvent" }));
        InfoButton info = this.Button("Info", this.canvas, typeof(InfoButton)).GetComponent<InfoButton>();
        info.Info = Asset<Sprite>("Info");
        info.Back = Asset<Sprite>("Back");
        info.GetComponent<Image>().sprite = info.Info;
        // The sprite swap event fires at 0.25 s, halfway through the 0.5 s clip.
        Animate(info.gameObject, null, Clip("InfoToRight", 0.5f, null, new AnimationEvent { time = 0.25f, functionName = "ChangeSprite" }));

        GameObject playBackground = this.Make("PlayBackground", this.canvas, typeof(Image), typeof(PlayBackground));
        // Covers the whole canvas, but Hide leaves it transparent and turns off raycasts.
        // Reachable therefore does not treat it as a cover while it stays hidden.
        Hide(Stretch(playBackground));
        List<MaskableGraphic> controls = new List<MaskableGraphic>();
        // Makes one button per enum value, named by its ToString. These names must match the "Q",
        // "W" and "E" entries in the list below, or the lookup there throws KeyNotFoundException.
        foreach (InvokerService.Elements element in Enum.GetValues(typeof(InvokerService.Elements)))
        {
            this.Button(element.ToString(), playBackground.transform, typeof(ElementButton), typeof(SoundButtonBase)).GetComponent<ElementButton>().Element = element;
        }
        InvokeButton invoke = this.Button("Invoke", playBackground.transform, typeof(AudioSource), typeof(InvokeButton)).GetComponent<InvokeButton>();
        invoke.PointerDown = Asset<AudioClip>("PointerDown");
        invoke.InvokeSound = Asset<AudioClip>("Invoke");
        invoke.Silence = Asset<AudioClip>("Silence");
        invoke.AllSpells = SpellSprites();
        // Built with new GameObject rather than Make, so no command can name it. As an inactive
        // root, DrawOrder skips it.
        invoke.CastedSpellPrefab = new GameObject("CastedSpell");
        invoke.CastedSpellPrefab.SetActive(false);
        invoke.CastedSpellPrefab.AddComponent<CastedSpell>();
        // Here the clip is passed as the default clip, unlike the other calls, which pass null for
        // the default and give the clips after it.
        Animate(Stretch(invoke.CastedSpellPrefab), Clip("castedSpell", 1f, null));
        // Keys take the form "event name" because Tap looks up pointerEvent + " " + name. For
        // example, "down Invoke" reaches HandlePointerDown.
        this.pointer["down Invoke"] = invoke.HandlePointerDown;
        this.pointer["up Invoke"] = invoke.HandlePointerUp;
        NextSpell next = this.Make("NextSpell", playBackground.transform, typeof(NextSpell)).GetComponent<NextSpell>();
        next.AllSpells = SpellSprites();
        this.pointer["down NextSpell"] = next.HandlePointerDown;
        this.pointer["up NextSpell"] = next.HandlePointerUp;
        this.pointer["leave NextSpell"] = next.HandlePointerExit;
        // Makes TooltipElement0 to TooltipElement2, all hidden. Each has a show clip that fades
        // alpha from 0 to 1 and a hide clip that fades it from 1 to 0.
        for (int i = 0; i < 3; i++)
        {
            TooltipElement tooltip = this.Make("TooltipElement" + i, playBackground.transform, typeof(TooltipElement)).GetComponent<TooltipElement>();
            tooltip.Index = i;
            tooltip.ElementSprites = ElementSprites();
            Animate(Hide(tooltip.gameObject), null, Clip("tooltipElementShow", 0.3f, new float[] { 0, 1 }), Clip("tooltipElementHide", 0.3f, new float[] { 1, 0 }));
        }
        this.Make("NextNextSpell", playBackground.transform, typeof(NextNextSpell)).GetComponent<NextNextSpell>().AllSpells = SpellSprites();
        for (int i = 0; i < 3; i++)
        {
            CurrentElement slot = this.Make("CurrentElement" + i, playBackground.transform, typeof(CurrentElement)).GetComponent<CurrentElement>();
            slot.Index = i;
            slot.AllElements = ElementSprites();
        }
        // Numbers run from 1, so the objects are named Mistake1 to Mistake3, unlike the 0-based
        // tooltips and slots.
        for (int number = 1; number <= 3; number++)
        {
            Mistake mistake = this.Make("Mistake" + number, playBackground.transform, typeof(Mistake)).GetComponent<Mistake>();
            mistake.Number = number;
            mistake.Wrong = Asset<AudioClip>("Wrong");
            mistake.GetComponent<Image>().sprite = Asset<Sprite>("Cross");
            Animate(Hide(mistake.gameObject), Clip("mistake", 0.5f, new float[] { 0, 1 }));
        }
        MainTimer timer = this.Make("MainTimer", playBackground.transform, typeof(MainTimer)).GetComponent<MainTimer>();
        timer.Beep = Asset<AudioClip>("Beep");
        timer.FinalBeep = Asset<AudioClip>("FinalBeep");
        this.Make("SpellsLabel", playBackground.transform, typeof(SpellsLabel));
        // Each listed name must already be in objects and carry a MaskableGraphic, because Hide
        // and the cast fail otherwise. Every listed control starts transparent and ignores
        // raycasts. Any control that has a Button also starts non-interactable.
        foreach (string name in new[] { "Q", "W", "E", "Invoke", "NextSpell", "NextNextSpell", "CurrentElement0", "CurrentElement1", "CurrentElement2", "MainTimer", "SpellsLabel" })
        {
            MaskableGraphic control = Hide(this.objects[name]).GetComponent<MaskableGraphic>();
            controls.Add(control);
            if (control.GetComponent<Button>() != null)
            {
                control.GetComponent<Button>().interactable = false;
            }
        }
        playBackground.GetComponent<PlayBackground>().Controls = controls;

        // Made after PlayBackground under the canvas, so it is drawn above PlayBackground. Once
        // something makes it visible and raycast-taking, it blocks taps on every play control.
        Hide(Stretch(this.Make("LockPlayBackground", this.canvas, typeof(LockPlayBackground))));

        PlayButton play = this.Button("Play", this.canvas, typeof(PlayButton)).GetComponent<PlayButton>();
        play.Horn = Asset<AudioClip>("Horn");
        Animate(play.gameObject, null, Clip("playToTop", 0.5f, null), Clip("playToBot", 0.5f, null));

        PreTimer preTimer = this.Make("PreTimer", this.canvas, typeof(PreTimer)).GetComponent<PreTimer>();
        preTimer.Drum = Asset<AudioClip>("Drum");
        preTimer.DrumFinal = Asset<AudioClip>("DrumFinal");
        // The colours are keyed by countdown number from 3 down to 0, shifting from red through
        // orange and yellow to green.
        preTimer.Colors = new List<IntColor>
        {
            new IntColor { Key = 3, Value = new Color(1, 0.2f, 0.2f) },
            new IntColor { Key = 2, Value = new Color(1, 0.6f, 0.2f) },
            new IntColor { Key = 1, Value = new Color(1, 1, 0.2f) },
            new IntColor { Key = 0, Value = new Color(0.2f, 1, 0.2f) }
        };
        // For key k the x anchors run from 0.1+0.2*(3-k) to 0.3+0.2*(3-k). Key 3 gives 0.1 to 0.3
        // and key 0 gives 0.7 to 0.9, so the number moves left to right as it counts down. The y
        // anchors stay at 0.4 to 0.6.
        preTimer.Positions = Enumerable.Range(0, 4).Select(key => new IntPosition
        {
            Key = key,
            MinValue = new Vector2(0.1f + 0.2f * (3 - key), 0.4f),
            MaxValue = new Vector2(0.3f + 0.2f * (3 - key), 0.6f)
        }).ToList();
        // The default clip fades alpha from 1 to 0 over 0.9 s. Its event at time 0 calls
        // PlayDrumSound at the start of each tick.
        Animate(Hide(preTimer.gameObject), Clip("tick", 0.9f, new float[] { 1, 0 }, new AnimationEvent { time = 0, functionName = "PlayDrumSound" }));

        // Made last under the canvas and stretched, so it lies above everything else. Its Image is
        // switched off below; while that Image is enabled and takes raycasts, Reachable rejects a
        // tap on any other canvas object.
        loading.LoadingBackground = Stretch(this.Make("LoadingBackground", this.canvas, typeof(Image))).GetComponent<Image>();
        loading.LoadingIndicator = this.Make("LoadingIndicator", this.canvas, typeof(Image)).GetComponent<Image>();
        loading.LoadingBackground.enabled = false;
        loading.LoadingIndicator.enabled = false;
    }

    /// <summary>
    /// Throws KeyNotFoundException for a name that Make never recorded.
    /// </summary>
    public GameObject this[string name]
    {
        get { return this.objects[name]; }
    }

    /// <summary>
    /// Runs one command line; false once the player quits.
    /// </summary>
    public bool Run(string line)
    {
        // Splits at most once, so an argument keeps its inner spaces. For example, "dialog Try
        // again" gives the command "dialog" and the argument "Try again". An empty or all-space
        // line gives the single word "", which the empty case ignores.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            // Matching is exact and case-sensitive, so "Click" falls to the help text.
            switch (words[0])
            {
                case "click":
                    // Sends the three events in this order through one Tap call.
                    this.Tap(argument, "down", "up", "click");
                    break;
                case "down":
                case "up":
                case "leave":
                    this.Tap(argument, words[0]);
                    break;
                case "wait":
                    // Uses the invariant culture, so "0.5" always parses. Bad text throws
                    // FormatException, which the catch below prints.
                    this.Wait(double.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    this.Show();
                    break;
                case "dialog":
                    this.Press(argument);
                    break;
                case "quit":
                    // The only path that returns false, which ends the frame loop in Main.
                    return false;
                case "":
                    break;
                default:
                    Console.WriteLine("commands: click NAME, down NAME, up NAME, leave NAME, wait SECONDS, show, dialog LABEL, quit");
                    break;
            }
        }
        catch (Exception e)
        {
            // Every exception, from a handler or from parsing, is printed and the session goes on.
            Console.WriteLine(e);
        }
        return true;
    }

    /// <summary>
    /// Runs frames about 60 times a second for the given real time, at least one.
    /// </summary>
    public void Wait(double seconds)
    {
        // The end time is fixed before the first frame. Because of the do-while, a wait of 0 or
        // less still runs one frame. A wait of 0.1 runs about six frames, each followed by a 16 ms
        // sleep.
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        do
        {
            Engine.Frame();
            Thread.Sleep(16);
        }
        while (DateTime.UtcNow < end);
    }

    private void Tap(string name, params string[] events)
    {
        GameObject target;
        if (!this.objects.TryGetValue(name, out target))
        {
            Console.WriteLine("no object named " + name);
            return;
        }
        // Reachability is checked once for the whole sequence. A handler that covers the target
        // during "down" does not stop the "up" and "click" that follow.
        if (!this.Reachable(target))
        {
            Console.WriteLine(name + " does not take the tap");
            return;
        }
        foreach (string pointerEvent in events)
        {
            Action handler;
            Button button = target.GetComponent<Button>();
            // A registered handler takes precedence. For "click", the Button's onClick runs only
            // when no "click NAME" handler exists and the button is interactable. A "down", "up"
            // or "leave" event without a handler does nothing.
            if (this.pointer.TryGetValue(pointerEvent + " " + name, out handler))
            {
                handler();
            }
            else if (pointerEvent == "click" && button != null && button.interactable)
            {
                button.onClick.Invoke();
            }
        }
    }

    /// <summary>
    /// As the event system: the object's own graphic takes raycasts and no graphic drawn above it
    /// that stretches over the canvas does.
    /// </summary>
    private bool Reachable(GameObject target)
    {
        // An object with no Graphic passes this check and is judged only by what covers it.
        Graphic graphic = target.GetComponent<Graphic>();
        if (graphic != null && (!graphic.enabled || !graphic.raycastTarget))
        {
            return false;
        }
        // Only objects after the target in draw order can cover it. If the target is not in the
        // list, IndexOf gives -1 and Skip(0) checks every object.
        List<GameObject> order = DrawOrder();
        return !order.Skip(order.IndexOf(target) + 1).Any(above =>
        {
            Graphic cover = above.GetComponent<Graphic>();
            // Only a full-canvas graphic counts as a cover. A graphic above the target that covers
            // just part of the screen never blocks it, even where it overlaps.
            return cover != null && cover.enabled && cover.raycastTarget && Stretched(above);
        });
    }

    private void Press(string label)
    {
        // GUI.Drawn holds entries such as "button OK". Press sets GUI.Pressed and runs one frame,
        // during which GUI code that draws that button can read it.
        if (!GUI.Drawn.Contains("button " + label))
        {
            Console.WriteLine("no dialog button " + label);
            return;
        }
        GUI.Pressed = label;
        Engine.Frame();
    }

    /// <summary>
    /// The screen as text, an object a line, bottom to top, then the open dialog.
    /// </summary>
    private void Show()
    {
        // An object with nothing to report prints no line.
        foreach (GameObject o in DrawOrder())
        {
            List<string> parts = new List<string>();
            Image image = o.GetComponent<Image>();
            Text text = o.GetComponent<Text>();
            Outline outline = o.GetComponent<Outline>();
            Button button = o.GetComponent<Button>();
            Animation animation = o.GetComponent<Animation>();
            AudioSource audio = o.GetComponent<AudioSource>();
            RectTransform rect = (RectTransform)o.transform;
            if (image != null)
            {
                parts.Add(image.enabled ? "image " + (image.sprite != null ? image.sprite.name : "blank") + " " + Describe(image.color) : "image off");
            }
            if (text != null)
            {
                parts.Add("text \"" + text.text + "\" " + Describe(text.color));
            }
            if (outline != null)
            {
                parts.Add("outline " + Describe(outline.effectColor));
            }
            // Skips stretched objects and those whose anchorMax.x is 0. For example, the PreTimer
            // at key 3 prints "at (0.1,0.4)-(0.3,0.6)".
            if (rect.anchorMax.x > 0 && !Stretched(o))
            {
                parts.Add(string.Format(CultureInfo.InvariantCulture, "at ({0:0.0},{1:0.0})-({2:0.0},{3:0.0})", rect.anchorMin.x, rect.anchorMin.y, rect.anchorMax.x, rect.anchorMax.y));
            }
            if (rect.eulerAngles.z != 0)
            {
                parts.Add("turned " + rect.eulerAngles.z);
            }
            if (button != null)
            {
                parts.Add(button.interactable ? "button on" : "button off");
            }
            if (animation != null && animation.isPlaying)
            {
                // Names the first enabled state.
                parts.Add("playing " + animation.Cast<AnimationState>().First(s => s.enabled).name);
            }
            if (audio != null && audio.isPlaying)
            {
                parts.Add(string.Format(CultureInfo.InvariantCulture, "audio {0} volume {1:0.00}", audio.clip.name, audio.volume));
            }
            if (parts.Count > 0)
            {
                Console.WriteLine(o.name + ": " + string.Join(", ", parts));
            }
        }
        foreach (string drawn in GUI.Drawn)
        {
            Console.WriteLine("dialog " + drawn);
        }
    }

    /// <summary>
    /// Every active object, bottom to top: the roots in the order made, each followed by its
    /// children.
    /// </summary>
    private static List<GameObject> DrawOrder()
    {
        List<GameObject> order = new List<GameObject>();
        // Only roots are filtered on activeSelf. AddWithChildren adds every child whatever its own
        // state. Roots follow the order of Engine.Objects.
        foreach (GameObject root in Engine.Objects.Where(o => o.activeSelf && o.transform.parent == null))
        {
            AddWithChildren(root.transform, order);
        }
        return order;
    }

    /// <summary>
    /// Adds the node before its children, depth first, so a parent is always listed, and drawn,
    /// below its own children.
    /// </summary>
    private static void AddWithChildren(Transform transform, List<GameObject> order)
    {
        order.Add(transform.gameObject);
        for (int i = 0; i < transform.childCount; i++)
        {
            AddWithChildren(transform.GetChild(i), order);
        }
    }

    /// <summary>
    /// Compares exact floats. Stretch sets only the anchors, so an object also needs zero offsets
    /// to count as stretched.
    /// </summary>
    private static bool Stretched(GameObject o)
    {
        RectTransform rect = (RectTransform)o.transform;
        return rect.anchorMin.x == 0 && rect.anchorMin.y == 0 && rect.anchorMax.x == 1 && rect.anchorMax.y == 1
            && rect.offsetMin.x == 0 && rect.offsetMin.y == 0 && rect.offsetMax.x == 0 && rect.offsetMax.y == 0;
    }

    /// <summary>
    /// Each channel is rounded to 0-255 and printed as two hex digits. For example, Color(1, 0.6,
    /// 0.2) gives 255, 153 and 51, so it prints "#FF9933 alpha 1.00".
    /// </summary>
    private static string Describe(Color color)
    {
        return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2} alpha {3:0.00}",
            (int)Math.Round(color.r * 255), (int)Math.Round(color.g * 255), (int)Math.Round(color.b * 255), color.a);
    }

    /// <summary>
    /// SetParent(null) makes a root. Components are added in the listed order.
    /// </summary>
    private GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent);
        foreach (Type component in components)
        {
            o.AddComponent(component);
        }
        this.objects[name] = o;
        return o;
    }

    /// <summary>
    /// A button whose OnClick calls HandleClick on each of the listed scripts.
    /// </summary>
    private GameObject Button(string name, Transform parent, params Type[] scripts)
    {
        // Adds Image and Button ahead of the scripts. The sprite is a placeholder asset named
        // after the button.
        GameObject o = this.Make(name, parent, new[] { typeof(Image), typeof(Button) }.Concat(scripts).ToArray());
        o.GetComponent<Image>().sprite = Asset<Sprite>(name);
        // GetMethod finds only a public method. Each script that has HandleClick gets its own
        // listener, in the order the scripts are listed. For Statistics, that means
        // StatisticsButton first and then SoundButtonBase, if both define it.
        foreach (Type script in scripts.Where(s => s.GetMethod("HandleClick") != null))
        {
            o.GetComponent<Button>().onClick.AddListener((UnityEngine.Events.UnityAction)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), o.GetComponent(script), "HandleClick"));
        }
        if (scripts.Contains(typeof(SoundButtonBase)))
        {
            o.GetComponent<SoundButtonBase>().Click = Asset<AudioClip>("Click");
        }
        return o;
    }

    private SocialButtons SocialButton(string name, StatisticsButton statistics, Type script)
    {
        // A child of the statistics button, so it is drawn right after it.
        SocialButtons social = this.Button(name, statistics.transform, typeof(SocialButtons), script, typeof(SoundButtonBase)).GetComponent<SocialButtons>();
        social.StatButton = statistics;
        social.ToggleAnimation = "socialShow";
        social.HideButtonAnimation = "socialHide";
        Animate(Hide(social.gameObject), null, Clip("socialShow", 0.3f, new float[] { 0, 1 }), Clip("socialHide", 0.3f, new float[] { 1, 0 }));
        // Hide turned raycasts off. This turns them back on, so the button stays invisible but can
        // be tapped.
        social.GetComponent<Graphic>().raycastTarget = true;
        return social;
    }

    private static List<StringSprite> SpellSprites()
    {
        // Every call builds a new list and new sprites, so the spell components do not share one
        // list.
        return InvokerService.Instance.SPELLS.Select(spell => new StringSprite { Key = spell.Key, Value = Asset<Sprite>(spell.Key) }).ToList();
    }

    private static List<Sprite> ElementSprites()
    {
        // Sprites follow the declaration order of the enum, one per element name.
        return Enum.GetNames(typeof(InvokerService.Elements)).Select(Asset<Sprite>).ToList();
    }

    /// <summary>
    /// Each placeholder asset carries only its name. Two calls with the same name give two distinct
    /// objects.
    /// </summary>
    private static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    private static AnimationClip Clip(string name, float length, float[] alpha, params AnimationEvent[] events)
    {
        // A null alpha array means the clip has no alpha curve.
        return new AnimationClip { name = name, length = length, alpha = alpha, events = events.ToList() };
    }

    private static void Animate(GameObject o, AnimationClip defaultClip, params AnimationClip[] clips)
    {
        // Reuses an existing Animation, so a second call adds clips instead of replacing them.
        Animation animation = o.GetComponent<Animation>() ?? o.AddComponent<Animation>();
        animation.clip = defaultClip;
        // The default clip is also registered under its own name. A null default and null clips
        // are skipped.
        foreach (AnimationClip clip in clips.Append(defaultClip).Where(c => c != null))
        {
            animation.AddClip(clip, clip.name);
        }
    }

    /// <summary>
    /// Transparent and not taking raycasts, as the menu has it.
    /// </summary>
    private static GameObject Hide(GameObject o)
    {
        // Needs a Graphic on the object. The RGB values stay the same and only alpha goes to 0.
        Graphic graphic = o.GetComponent<Graphic>();
        graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, 0);
        graphic.raycastTarget = false;
        return o;
    }

    private static GameObject Stretch(GameObject o)
    {
        // Only the anchors change. Offsets stay as they were.
        RectTransform rect = (RectTransform)o.transform;
        rect.anchorMin = new Vector2(0, 0);
        rect.anchorMax = new Vector2(1, 1);
        return o;
    }
}
