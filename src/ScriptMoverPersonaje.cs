/*
 * Turns the view: pitch is applied to this transform and clamped to ±90 degrees, while yaw turns
 * the parent, so the object needs a parent. A flag chooses between mouse look with a locked cursor
 * and a click mode, where each click turns the view by its offset from the screen centre.
 */
using UnityEngine;

public class ScriptMoverPersonaje : MonoBehaviour
{
    private float xRotation = 0f;
    public bool controlCursorWithTouch;
    public float mouseSensitivity = 100f; 

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    void Update()
    {
        // The cursor state is applied every frame, so switching the flag takes effect at once.
        if (controlCursorWithTouch)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 touchPosition = Input.mousePosition;
                // Example: on a screen 1920 pixels wide, a click at x = 1440 gives (1440 − 960) ×
                // 100 / 1920 = 25 degrees of yaw; a click at the centre turns nothing.
                float mouseX = (touchPosition.x - Screen.width / 2) * mouseSensitivity / Screen.width;
                float mouseY = (touchPosition.y - Screen.height / 2) * mouseSensitivity / Screen.height;

                xRotation -= mouseY;
                xRotation = Mathf.Clamp(xRotation, -90f, 90f);

                transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
                transform.parent.Rotate(Vector3.up * mouseX);
            }
        }
        else
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            // Multiplying by deltaTime gives the same turn speed at any frame rate.
            float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
            float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

            xRotation -= mouseY;
            xRotation = Mathf.Clamp(xRotation, -90f, 90f);

            transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
            transform.parent.Rotate(Vector3.up * mouseX);
        }
    }
}
