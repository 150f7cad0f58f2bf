using UnityEngine;

/// <summary>
/// Base of the on-screen debug menu: an open button (unless silent) and a window that draws callback.
/// </summary>
public class DebugMenuBase : MonoBehaviour
{
    protected static DebugMenuBase _instance = null;

    // Draws the menu's contents inside the window.
    protected GUI.WindowFunction callback = null;
    // In silent mode there is no open button: the menu opens only through Wakeup.
    protected bool _silentMode = false;
    protected float menuButtonHeight = 32f;
    protected GUIStyle _boxstyle = null;
    protected Color _valueStyleFG = Color.white;
    protected Texture2D _valueStyleBG = null;

    private bool _is_wakeup = false;
    public bool isWakeup { get { return _is_wakeup; } }

    // True while the menu is open.
    public static bool isAlive { get { return _instance != null && _instance._is_wakeup; } }

    public static float screenHeight { get { return Screen.height; } }

    public static void Wakeup()
    {
        if (_instance != null) _instance._is_wakeup = true;
    }

    protected virtual void Awake()
    {
        if (_instance == null) _instance = this;
        _boxstyle = new GUIStyle("box");
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnDestroy()
    {
        if (_instance == this) _instance = null;
    }

    void OnGUI()
    {
        if (!_is_wakeup)
        {
            if (!_silentMode && GUILayout.Button("DEBUG")) _is_wakeup = true;
            return;
        }
        GUI.Window(0, new Rect(0, 0, Screen.width, Screen.height), draw_window, "DEBUG MENU");
    }

    private void draw_window(int id)
    {
        if (GUILayout.Button("Close"))
        {
            _is_wakeup = false;
            return;
        }
        if (callback != null) callback(id);
    }
}
