using UnityEngine;
using AdmobForWP8;

/// <summary>
/// Test behaviour that shows the device name from DeviceInfo as one large label centred on the screen.
/// </summary>
public class AdmobForWP8Test : MonoBehaviour
{
	#region Private Member Variables
	
	private Rect m_ScreenRectangle;
	private string m_DeviceName;
	private GUIStyle m_GUIStyle;
	
	#endregion
	
	#region MonoBehaviour
	
	private void Start()
	{
		// The screen size is read once here, so the label keeps its start-up size if the screen
		// later resizes.
		m_ScreenRectangle = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
		m_DeviceName = DeviceInfo.GetDeviceName;
		
		m_GUIStyle = new GUIStyle();
		m_GUIStyle.fontSize = 32;
		m_GUIStyle.alignment = TextAnchor.MiddleCenter;
	}
	
	private void OnGUI()
	{
		GUI.Label(m_ScreenRectangle, m_DeviceName, m_GUIStyle);
	}
	
	#endregion
}
