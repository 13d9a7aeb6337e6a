/*
 * Shows a modal IMGUI dialog: either a message with one button or a confirmation with OK and
 * Cancel. Each static factory calls LoadingScript.Instance.StartLoading, creates a new GameObject,
 * adds this component to it and initialises it, so every call makes its own dialog. The layout is
 * worked out once, from the screen size at that moment. OnGUI then draws the window on every GUI
 * pass. A button press destroys the object, runs the matching callback if one was given, and calls
 * FinishLoading to balance the StartLoading call.
 */
using System;
using UnityEngine;

public class ModalDialog : MonoBehaviour
{
    /// <summary>
    /// Centred on the screen at init, then replaced on every pass with the rectangle that
    /// GUI.Window returns.
    /// </summary>
    private Rect m_windowRect;

    /// <summary>
    /// The body and button rectangles are in window-local coordinates, because the window functions
    /// draw inside the window.
    /// </summary>
    private Rect m_bodyRect;

    private Rect m_okBtnRect, m_cancelBtnRect;

    /// <summary>
    /// Either callback may be null, and a null callback is skipped.
    /// </summary>
    private Action m_okAction, m_cancelAction;

    private string m_title, m_msg, m_okBtnTitle, m_cancelBtnTitle;

    /// <summary>
    /// These styles are public, but the Init methods always overwrite them with new instances, so
    /// values set in the Inspector are lost.
    /// </summary>
    public GUIStyle m_title_style, m_bodyStyle, m_btnStyle;

    /// <summary>
    /// Chooses which window function OnGUI uses: true shows only OK, false adds Cancel.
    /// </summary>
    private bool isMessage;

    /// <summary>
    /// Precondition: okBtnTitle must not be null, because the window function upper-cases it on
    /// every GUI pass.
    /// </summary>
    public static void MessageDialog(string title, string msg, string okBtnTitle, Action action)
    {
        LoadingScript.Instance.StartLoading();
        GameObject confirmationObj = new GameObject("HFTDialog"); //创建GameObject并命名
        ModalDialog confirmationCompnent = confirmationObj.AddComponent<ModalDialog>(); //添加脚本
        confirmationCompnent.InitMessage(title, msg, okBtnTitle, action);
    }

    /// <summary>
    /// Precondition: both button titles must not be null, for the same reason as in MessageDialog.
    /// </summary>
    public static void ConfirmationDialog(string title, string msg, string okBtnTitle, string cancelBtnTitle, Action okAction, Action cancelAction)
    {
        LoadingScript.Instance.StartLoading();
        GameObject confirmationObj = new GameObject("HFTDialog"); //创建GameObject并命名
        ModalDialog confirmationCompnent = confirmationObj.AddComponent<ModalDialog>(); //添加脚本
        confirmationCompnent.InitConfirmation(title, msg, okBtnTitle, cancelBtnTitle, okAction, cancelAction);
    }

    /// <summary>
    /// Example for a 1920x1080 screen: width = 960 and height = (int)(1080/2.8) = 385. The window
    /// is placed at (480, 347). The title font is 385/6 = 64 and the padding is 38. The body rect
    /// is (38, 102+42 = 144, 930, 185). The OK button is (803, 264, 137, 96). The body and button
    /// fonts are (int)(64*0.6) = 38.
    /// </summary>
    private void InitMessage(string title, string msg, string okBtnTitle, Action action)
    {
        isMessage = true;
        m_title = title;
        m_msg = msg;
        m_okAction = action;
        m_okBtnTitle = okBtnTitle;

        Font wordFont = Resources.Load<Font>("Arvo-Regular");

        int width = Screen.width / 2, height = (int)(Screen.height / 2.8f);
        m_windowRect = new Rect((Screen.width - width) / 2,
            (Screen.height - height) / 2, width, height);

        Texture2D tex = Resources.Load<Texture2D>("WhiteSquare");
        // The title style also serves as the window background. Its fixed size is the whole
        // window, and the WhiteSquare texture is stretched with a 10 px border on each side.
        m_title_style = new GUIStyle
        {
            fixedHeight = height,
            fixedWidth = width,
            fontSize = height / 6,
            padding = new RectOffset(height / 10, 0, height / 10, 0),
            alignment = TextAnchor.UpperLeft,
            normal = {
                background = tex
            },
            border = new RectOffset(10, 10, 10, 10),
            font = wordFont
        };

        m_bodyRect = new Rect(height / 10,
            (int)(m_title_style.fontSize * 1.6f) + height / 9,
            m_windowRect.width - 30,
            m_windowRect.height - 200);

        m_bodyStyle = new GUIStyle
        {
            font = wordFont,
            fontSize = (int)(m_title_style.fontSize * 0.6f)
        };

        // Puts the button at the bottom right, 20 px from the right edge and 25 px from the
        // bottom, sized 1/7 of the width by 1/4 of the height.
        m_okBtnRect = new Rect(width - (width / 7) - 20, height - (height / 4) - 25, width / 7, height / 4);

        m_btnStyle = new GUIStyle
        {
            normal = {
                textColor = new Color(0f, 0.6f, 0f)
            },
            font = wordFont,
            fontSize = (int)(m_title_style.fontSize * 0.6f),
            alignment = TextAnchor.MiddleCenter
        };
    }

    /// <summary>
    /// Uses the same layout arithmetic as InitMessage, and adds a Cancel button.
    /// </summary>
    private void InitConfirmation(string title, string msg, string okBtnTitle, string cancelBtnTitle, Action okAction, Action cancelAction)
    {
        isMessage = false;
        m_title = title;
        m_msg = msg;
        m_okAction = okAction;
        m_cancelAction = cancelAction;
        m_okBtnTitle = okBtnTitle;
        m_cancelBtnTitle = cancelBtnTitle;

        Font wordFont = Resources.Load<Font>("Arvo-Regular");

        int width = Screen.width / 2, height = (int)(Screen.height / 2.8f);
        m_windowRect = new Rect((Screen.width - width) / 2,
            (Screen.height - height) / 2, width, height);

        Texture2D tex = Resources.Load<Texture2D>("WhiteSquare");
        m_title_style = new GUIStyle
        {
            fixedHeight = height,
            fixedWidth = width,
            fontSize = height / 6,
            padding = new RectOffset(height / 10, 0, height / 10, 0),
            alignment = TextAnchor.UpperLeft,
            normal = {
                background = tex
            },
            border = new RectOffset(10, 10, 10, 10),
            font = wordFont
        };

        m_bodyRect = new Rect(height / 10,
            (int)(m_title_style.fontSize * 1.6f) + height / 9,
            m_windowRect.width - 30,
            m_windowRect.height - 200);

        m_bodyStyle = new GUIStyle {
            font = wordFont,
            fontSize = (int)(m_title_style.fontSize * 0.6f)
        };

        m_okBtnRect = new Rect(width - (width / 7) - 20, height - (height / 4) - 25, width / 7, height / 4);
        // Cancel sits to the left of OK with a 10 px gap. Its right edge is width - width/7 - 30,
        // and OK starts at width - width/7 - 20. On a 960-wide window, Cancel is at x = 656 and OK
        // at x = 803.
        m_cancelBtnRect = new Rect(width - m_okBtnRect.width - (width / 7) - 30, height - (height / 4) - 25, width / 7, height / 4);

        m_btnStyle = new GUIStyle
        {
            normal = {
                textColor = new Color(0f, 0.6f, 0f) 
            },
            font = wordFont,
            fontSize = (int)(m_title_style.fontSize * 0.6f),
            alignment = TextAnchor.MiddleCenter
        };
    }

    /// <summary>
    /// Both modes use window ID 0, and the returned rect is stored back for the next pass.
    /// </summary>
    void OnGUI()
    {
        if (isMessage)
        {
            m_windowRect = GUI.Window(0, m_windowRect, MessageWindowFunc, m_title, m_title_style);
        }
        else
        {
            m_windowRect = GUI.Window(0, m_windowRect, ConfirmationWindowFunc, m_title, m_title_style);
        }
    }

    /// <summary>
    /// Destroy only takes effect at the end of the frame, so the callback and FinishLoading still
    /// run after it is called. The callback runs before FinishLoading.
    /// </summary>
    void MessageWindowFunc(int windowID)
    {
        GUI.Label(m_bodyRect, m_msg, m_bodyStyle);

        if (GUI.Button(m_okBtnRect, m_okBtnTitle.ToUpperInvariant(), m_btnStyle))
        {
            Destroy(this.gameObject);
            if (m_okAction != null)
            {
                m_okAction();
            }
            LoadingScript.Instance.FinishLoading();
        }
    }

    void ConfirmationWindowFunc(int windowID)
    {
        GUI.Label(m_bodyRect, m_msg, m_bodyStyle);

        if (GUI.Button(m_okBtnRect, m_okBtnTitle.ToUpperInvariant(), m_btnStyle))
        {
            Destroy(this.gameObject);
            if (m_okAction != null)
            {
                m_okAction();
            }
            LoadingScript.Instance.FinishLoading();
        }

        // Cancel follows the same order as OK: destroy, then the optional callback, then
        // FinishLoading.
        if (GUI.Button(m_cancelBtnRect, m_cancelBtnTitle.ToUpperInvariant(), m_btnStyle))
        {
            Destroy(this.gameObject);
            if (m_cancelAction != null)
            {
                m_cancelAction();
            }
            LoadingScript.Instance.FinishLoading();
        }
    }
}
