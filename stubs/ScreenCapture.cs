// Stand-in for the screenshot plug-in (global namespace, not UnityEngine's ScreenCapture): nothing is
// rendered, so a screenshot is a blank texture of the screen's size.
using UnityEngine;

public enum CaptureMethod
{
	RenderToTex_Synch
}

/// <summary>
/// Takes screenshots (a component on "MakeScreenShot").
/// </summary>
public class ScreenCapture : MonoBehaviour
{
	public Texture2D GetScreenshot(CaptureMethod method, int option)
	{
		return new Texture2D(Screen.width, Screen.height);
	}
}
