/*
 * Persistent singleton that owns the music, ambient, effect and achievement AudioSources and
 * follows the scene camera. Music (on the echo source) and the second ambient layer each
 * crossfade. SetMusic or SetAmbient2 only store a target; Update then fades the current clip out,
 * swaps to the target's clip at silence, and fades back up to the volume setting. Scene loads
 * start the first ambient only in scene index 1 and send both layers towards ae.none.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour {
    public static AudioManager instance;

    public float fadeDuration = 1f;

    public AudioSource echo;
    public AudioSource ambient1;
    public AudioSource ambient2;
    public AudioSource effect;
    public AudioSource achv1;
    public AudioSource achv2;
    /// <summary>
    /// Hides Component.transform; it is assigned in Start, and Update moves it to the camera each
    /// frame.
    /// </summary>
    Transform transform;

    ae curMusic;
    ae targetMusic;
    float fadeStep;
    bool isFading;

    ae curAmbient2;
    ae targetAmbient2;
    float fadeStepAmbient2;
    bool isFadingAmbient2;

    void Awake() {
        if (instance != null && instance != this) {
            Destroy(this.gameObject);
        }
        else {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    void Start () {
        transform = gameObject.transform;

        if (SettingManager.instance != null) {
            try {
                UpdateVolume(SettingManager.instance.currentSettings.ambientVolume, SettingManager.instance.currentSettings.effectVolume, SettingManager.instance.currentSettings.echoVolume);
            }
            catch {
            }
        }
	}

    private void OnLevelWasLoaded(int lvl) {
        if (lvl == 1)
            ambient1.Play();
        else
            ambient1.Stop();

        SetAmbient2(ae.none);
        SetMusic(ae.none);
    }

    /// <summary>
    /// Besides setting volumes, ends any fade in progress by jumping to the target clip at full
    /// volume and restarting both layers. It then forwards the three volumes to ClientManager,
    /// ignoring any exception from those calls.
    /// </summary>
    public void UpdateVolume(float aVolume, float efVolume, float ecVolume) {
        echo.volume = ecVolume;
        effect.volume = efVolume;
        ambient1.volume = aVolume;
        ambient2.volume = aVolume;
        achv1.volume = efVolume;
        achv2.volume = efVolume;
        isFading = false;
        fadeStep = 1f;

        curMusic = targetMusic;
        echo.clip = AudioBank.instance.GetClip(curMusic);
        echo.Play();

        isFadingAmbient2 = false;
        fadeStepAmbient2 = 1f;

        curAmbient2 = targetAmbient2;
        ambient2.clip = AudioBank.instance.GetClip(curAmbient2);
        ambient2.Play();

        try {
            ClientManager.instance.UpdateAmbientVolume(aVolume);
            ClientManager.instance.UpdateMusicVolume(ecVolume);
            ClientManager.instance.UpdateEffsVolume(efVolume);
        }
        catch {
        }
    }


    void Update () {
        try {
            transform.position = SceneCamera.instance.transform.position;
        }
        catch {
        }

    #region Echo

        // fadeStep goes from 1 to 0 while the clip differs from the target, then back to 1 after
        // the swap; with fadeDuration 1, that is one second out and one second in. Changing the
        // target mid fade-in restarts the fade-out from the current level.
        if (isFading) {
            if (curMusic != targetMusic) {
                fadeStep -= Time.deltaTime / fadeDuration;

                if (fadeStep <= 0) {
                    fadeStep = 0;
                    curMusic = targetMusic;
                    echo.clip = AudioBank.instance.GetClip(curMusic);
                    echo.Play();
                }
            }
            else {
                fadeStep += Time.deltaTime / fadeDuration;

                if (fadeStep >= 1) {
                    fadeStep = 1;
                    isFading = false;
                }
            }
            // Volume scales with fadeStep, so a fadeStep of 0.5 plays at half the echo volume
            // setting.
            echo.volume = Mathf.Lerp(0, SettingManager.instance.currentSettings.echoVolume, fadeStep);
        }
    #endregion

    #region Ambient2

        if (isFadingAmbient2) {
            if (curAmbient2 != targetAmbient2) {
                fadeStepAmbient2 -= Time.deltaTime / fadeDuration;

                if (fadeStepAmbient2 <= 0) {
                    fadeStepAmbient2 = 0;
                    curAmbient2 = targetAmbient2;
                    ambient2.clip = AudioBank.instance.GetClip(curAmbient2);
                    ambient2.Play();
                }
            }
            else {
                fadeStepAmbient2 += Time.deltaTime / fadeDuration;

                if (fadeStepAmbient2 >= 1) {
                    fadeStepAmbient2 = 1;
                    isFadingAmbient2 = false;
                }
            }
            ambient2.volume = Mathf.Lerp(0, SettingManager.instance.currentSettings.ambientVolume, fadeStepAmbient2);
        }
        #endregion
    }

    public void SetMusic(ae music) {
        targetMusic = music;
        isFading = true;
    }

    /// <summary>
    /// Returns the target, which may still be fading in rather than playing.
    /// </summary>
    public ae GetCurMusic() {
        return targetMusic;
    }

    public void SetAmbient2(ae ambient) {
        targetAmbient2 = ambient;
        isFadingAmbient2 = true;
    }

    public  ae GetCurAmbient2() {
        return targetAmbient2;
    }

    public void PlayAchievement() {
        achv1.Play();
        achv2.Play();
    }
}
