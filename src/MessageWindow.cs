/*
 * A persistent on-screen text log drawn as a draggable IMGUI window. Other code appends text
 * through Write and WriteLine on the single instance. The window draws only after something
 * enables the component, since Awake disables it. Clear empties the text, and On/Off collapses the
 * window to 45 pixels high or restores it to 400.
 */
using UnityEngine;
using System.Text;

public class MessageWindow : MonoBehaviour {
	
	private const int WINDOW_WIDTH = 400;
	private const int WINDOW_MAX_HEIGHT = 400;
	private const int WINDOW_MIN_HIGHT = 45;
	
	private StringBuilder stringBuilder;
	private bool isShown;
	private Rect windowsRect;
	private Vector2 scrollPosition = Vector2.zero;
	
	private static MessageWindow instance;
	public static MessageWindow Instance {
		get { return instance; }	
	}
	
	void Awake()
	{
		if ( instance != null ) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
			DontDestroyOnLoad(this);
		}
		
		isShown = true;
		stringBuilder = new StringBuilder(string.Empty);
		windowsRect = new Rect(0, 0, WINDOW_WIDTH, WINDOW_MAX_HEIGHT);
		// OnGUI does not run while the component is disabled, but text written in the meantime is
		// kept.
		this.enabled = false;
	}

	void OnGUI()
	{
		// The returned rect is stored, so a drag keeps moving the window on later frames.
		windowsRect = GUI.Window(0, windowsRect, windowFunc, "Message Window");
	}
	
	private void windowFunc(int id)
	{		
		GUILayout.BeginHorizontal();
			
		if ( GUILayout.Button("Clear") )
		{
			stringBuilder = new StringBuilder(string.Empty);
		}
		
		if ( GUILayout.Button("On/Off") )
		{
			ToggleDisplay();
			if ( !isShown )
			{
				windowsRect = new Rect(windowsRect.x, windowsRect.y, windowsRect.width, WINDOW_MIN_HIGHT);
			}
			else
			{
				windowsRect = new Rect(windowsRect.x, windowsRect.y, windowsRect.width, WINDOW_MAX_HEIGHT);
			}
		}
		
		GUILayout.EndHorizontal();
		
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		GUILayout.Label(stringBuilder.ToString(), "textarea");
		GUILayout.EndScrollView();
		
		GUI.DragWindow();
	}
	
	private void ToggleDisplay() 
	{
		isShown = !isShown;
	}
	
	public void Write(string message)
	{
		stringBuilder.Append(message);
	}
	
	public void WriteLine(string message)
	{
		stringBuilder.Append(message + "\r\n");
	}

}
