/*
 * Hands three transforms to MenuView.instance at start; if no MenuView exists, the exception is
 * swallowed.
 */
using UnityEngine;

public class MenuCameraMan : MonoBehaviour {
    public Transform x;
    public Transform y;
    public Transform z;

    // Use this for initialization
    void Start () {
		try{
            MenuView.instance.cX = x;
            MenuView.instance.cY = y;
            MenuView.instance.cZ = z;
        }
        catch { }
	}
}
