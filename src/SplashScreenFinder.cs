/*
 * Forwards button calls to the persistent SplashScreen instance from any scene.
 */
using UnityEngine;

public class SplashScreenFinder : MonoBehaviour
{

    public void EndScreen()
    {
        SplashScreen.instance.WhatToDo();
    }

    public void OpenLink()
    {
        SplashScreen.instance.OpenLink();
    }
}
