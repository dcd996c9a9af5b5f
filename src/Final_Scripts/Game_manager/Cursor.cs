/*
 * Gives the pointer position in world space through the main camera. It uses the mouse first, then
 * the first touch, and otherwise returns the origin.
 */
using UnityEngine;

public class Cursor : MonoBehaviour
{   
    public static Vector3 Position
    {
        get {
            if (Input.mousePresent){
                return Camera.main.ScreenToWorldPoint(Input.mousePosition);
            } else if (Input.touchSupported && Input.touches.Length > 0){
                Touch touch = Input.touches[0];
                return Camera.main.ScreenToWorldPoint(touch.position);
            }
            return new Vector3(0,0);
        }
    }
}
