/*
 * Draws a box, in edit mode as well as play mode, showing the main camera's pixel size and the
 * mouse position in screen, viewport and world terms.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[ExecuteInEditMode]
public class Test : MonoBehaviour {

	private void OnGUI() {  
        Camera camera = Camera.main;
        Event e = Event.current;
        Vector2 mousePos = new Vector2();

        // Get the mouse position from Event.
        // Note that the y position from Event is inverted.
        mousePos.x = e.mousePosition.x;
        // With a camera 1080 pixels high, a GUI y of 100 becomes 980.
        mousePos.y = camera.pixelHeight - e.mousePosition.y;

        // Using the near clip plane as z places the world point on that plane.
        Vector3 point = new Vector3(mousePos.x, mousePos.y, camera.nearClipPlane);

        GUILayout.BeginArea(new Rect(20, 20, 300, 120));
        GUILayout.Label("Screen pixels: " + camera.pixelWidth + ":" + camera.pixelHeight);
        GUILayout.Label("Screen position: " + mousePos.ToString("F2"));
        GUILayout.Label("Viewpoint position: " + camera.ScreenToViewportPoint(point).ToString("F2"));
        GUILayout.Label("World position: " + camera.ScreenToWorldPoint(point).ToString("F2"));
        GUILayout.EndArea();
    }
}
