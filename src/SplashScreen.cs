/*
 * Keeps one splash-screen object alive across scene loads. The first WhatToDo call loads build
 * scene 1 and any later call quits the application, while OpenLink opens link with
 * Application.OpenURL.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
    public static SplashScreen instance;
    private bool exit = false;

    public string link = "http://studio.example";

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
    }

    public void WhatToDo()
    {
        if (!exit)
        {
            exit = true;
            SceneManager.LoadScene(1);
        }
        else
        {
            Application.Quit();
        }
    }

    public void OpenLink()
    {
        Application.OpenURL(link);
    }
}
