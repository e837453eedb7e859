/*
 * Invokes ev once on each frame in which Escape goes down.
 */
using UnityEngine;

using UnityEngine.Events;

public class esctoquit : MonoBehaviour
{
         
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ev.Invoke();
        }
    }

    public UnityEvent ev;
}
