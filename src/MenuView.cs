/*
 * Drives the menu as a set of slides, each with a UI rect and a camera pose, and animates swaps
 * between them. SwapSlide records the previous and next slide, activates the next one and starts a
 * timer. Update then eases both rects and the camera over changeTime seconds and hides the
 * previous slide at the end. The camera pose is split across cX, cY and cZ, each taking one Euler
 * axis, with cX also taking the position. Scene changes go through LoadScene, and LoadAchievements
 * rebuilds the achievement list from AchievementManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuView : MonoBehaviour
{
    public static MenuView instance;

    public float changeTime;
    /// <summary>
    /// Runs from 1 down to 0 during a swap: 1 means the previous slide's pose and 0 the current
    /// slide's pose.
    /// </summary>
    float changeTimer;

    public menuSlide[] menuSlides;
    /// <summary>
    /// Both values are cast to int to index menuSlides, so each slide value in use needs a matching
    /// entry in that array.
    /// </summary>
    public slide prevSlide = slide.none, curSlide;

    public CanvasScaler menuCanv;

    /// <summary>
    /// The camera follows slide swaps only while this is true; NewGame and ExitGame flip it.
    /// </summary>
    bool inMenu = true;
    bool isChanging;

    public Transform cX, cY, cZ;

    public RectTransform achvContent;
    public GameObject achvBlock;
    public List<GameObject> achvBlocks = new List<GameObject>();

    /// <summary>
    /// Hides Component.transform; it is filled in Start and gives the position for menu sounds.
    /// </summary>
    Transform transform;

    void Awake()
    {
        // A second MenuView destroys its own GameObject, so the first one stays the instance.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
    }

    void Start()
    {
        transform = gameObject.transform;


        // Places the camera at the starting slide's pose without animation.
        cX.localPosition = menuSlides[(int)curSlide].position;
        cX.localEulerAngles = new Vector3(menuSlides[(int)curSlide].rotation.x, 0, 0);
        cY.localEulerAngles = new Vector3(0, menuSlides[(int)curSlide].rotation.y, 0);
        cZ.localEulerAngles = new Vector3(0, 0, menuSlides[(int)curSlide].rotation.z);
    }

    void Update()
    {
        if (isChanging)
        {
            // Example: with changeTime 0.5 the timer drops by 2 per second, so a swap lasts half a
            // second.
            changeTimer -= Time.deltaTime * (1 / changeTime);

            // fade them change thingy
            menuSlides[(int)curSlide].myRect.offsetMax = (changeTimer) * menuSlides[(int)curSlide].offSetMax;
            menuSlides[(int)curSlide].myRect.offsetMin = (changeTimer) * menuSlides[(int)curSlide].offSetMin;

            // The current rect shrinks from its stored offsets to zero while the previous rect
            // grows from zero to its stored offsets, so one slides in as the other slides out.
            menuSlides[(int)prevSlide].myRect.offsetMax = (1 - changeTimer) * menuSlides[(int)prevSlide].offSetMax;
            menuSlides[(int)prevSlide].myRect.offsetMin = (1 - changeTimer) * menuSlides[(int)prevSlide].offSetMin;

            // move camera
            try
            {
                if (inMenu)
                {
                    // Lerp gives the previous pose at timer 1 and the current pose at timer 0; a
                    // timer of 0.25 is three quarters of the way to the current slide.
                    Vector3 curRot = Vector3.Lerp(menuSlides[(int)(curSlide)].rotation, menuSlides[(int)(prevSlide)].rotation, changeTimer);
                    Vector3 curPos = Vector3.Lerp(menuSlides[(int)(curSlide)].position, menuSlides[(int)(prevSlide)].position, changeTimer);

                    cX.localPosition = curPos;
                    cX.localEulerAngles = new Vector3(curRot.x, 0, 0);
                    cY.localEulerAngles = new Vector3(0, curRot.y, 0);
                    cZ.localEulerAngles = new Vector3(0, 0, curRot.z);
                }
            }
            catch
            {

            }

            // The last step can take the timer below zero, so both rects and the camera are
            // snapped to their exact end values and the outgoing slide is hidden.
            if (changeTimer <= 0)
            {
                changeTimer = 0;
                isChanging = false;

                menuSlides[(int)curSlide].myRect.offsetMax = Vector2.zero;
                menuSlides[(int)curSlide].myRect.offsetMin = Vector2.zero;

                menuSlides[(int)prevSlide].myRect.offsetMax = menuSlides[(int)prevSlide].offSetMax;
                menuSlides[(int)prevSlide].myRect.offsetMin = menuSlides[(int)prevSlide].offSetMin;
                menuSlides[(int)prevSlide].myRect.gameObject.SetActive(false);

                try
                {
                    if (inMenu)
                    {
                        cX.localPosition = menuSlides[(int)curSlide].position;
                        cX.localEulerAngles = new Vector3(menuSlides[(int)curSlide].rotation.x, 0, 0);
                        cY.localEulerAngles = new Vector3(0, menuSlides[(int)curSlide].rotation.y, 0);
                        cZ.localEulerAngles = new Vector3(0, 0, menuSlides[(int)curSlide].rotation.z);
                    }
                }
                catch
                {

                }
            }
        }
    }

    public void SwapSlide(int id)
    {
        SwapSlide((slide)id);
    }

    public void SwapSlide(slide nextSlide)
    {
        // Starting a swap while one is running restarts the timer at 1, and the old current slide
        // becomes the new previous one.
        prevSlide = curSlide;
        curSlide = nextSlide;
        menuSlides[(int)curSlide].myRect.gameObject.SetActive(true);

        changeTimer = 1;
        isChanging = true;

        AudioBank.instance.GetAudio(transform.position, ae.menUButton);
        AudioBank.instance.GetAudio(transform.position, ae.menuSlide);
        try
        {
            // A missing begin event raises an exception that is caught and logged, so the swap
            // still goes ahead.
            menuSlides[(int)curSlide].beginEvent.Invoke();
        }
        catch
        {
            Debug.Log("menuslide begin event invoking failed. no event?");
        }
    }

    /// <summary>
    /// Moves to the slide named by the current slide's targetSlide; the menu key and the end of key
    /// capture use this overload.
    /// </summary>
    public void SwapSlide()
    {
        prevSlide = curSlide;
        curSlide = menuSlides[(int)prevSlide].targetSlide;
        menuSlides[(int)curSlide].myRect.gameObject.SetActive(true);

        changeTimer = 1;
        isChanging = true;

        AudioBank.instance.GetAudio(transform.position, ae.menUButton);
        AudioBank.instance.GetAudio(transform.position, ae.menuSlide);
        try
        {
            menuSlides[(int)curSlide].beginEvent.Invoke();
        }
        catch
        {
            Debug.Log("menuslide begin event invoking failed. no event?");
        }
    }

    public void NewGame()
    {
        // Stops the camera from following slides, locks and hides the cursor, and loads scene 2.
        inMenu = false;
        AchievementSystem.instance.DoPureLoad();
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        LoadScene(2);
    }

    public void ExitGame()
    {
        // Inside the menu this swaps to the empty slide and loads scene 0; otherwise it returns to
        // the main slide and loads scene 1.
        if (inMenu == true)
        {
            // quit game
            inMenu = false;
            SwapSlide(slide.empty);
            LoadScene(0);
        }
        else
        {
            // back to main menu
            inMenu = true;
            SwapSlide(slide.main);
            LoadScene(1);
        }
    }

    public void LoadScene(int sceneId)
    {
        try
        {
            // Any failure while showing the loading text, such as no MenuLoader instance yet, is
            // ignored.
            MenuLoader.instance.Load();
        }
        catch { }

        // LoadSceneAsync returns at once, so UpdateLang below runs before the new scene has
        // loaded.
        SceneManager.LoadSceneAsync(sceneId, LoadSceneMode.Single);
        LanguageManager.instance.UpdateLang();
    }

    public void LoadAchievements()
    {
        // Removes the earlier blocks, walking backwards, so repeated calls do not pile up entries.
        for (int i = achvBlocks.Count - 1; i >= 0; i--)
        {
            Destroy(achvBlocks[i]);
        }
        achvBlocks = new List<GameObject>();


        // Entry 0 of achievements is skipped, so Length - 1 blocks are shown; with Length 4 the
        // content height is 380 + 640 = 1020.
        achvContent.sizeDelta = new Vector2(achvContent.sizeDelta.x, 380 + 320 * (AchievementManager.instance.achievements.Length - 2));


        for (int i = 1; i < AchievementManager.instance.achievements.Length; i++)
        {
            GameObject tem = Instantiate(achvBlock, Vector3.zero, Quaternion.identity);
            achvBlocks.Add(tem);

            try
            {
                tem.GetComponent<AchviemenetBlock>().OnInstantiate();
                // Blocks are placed 320 units apart, starting at -190: with Length 4 they sit at
                // -190, -510 and -830.
                tem.GetComponent<AchviemenetBlock>().Setup(achvContent, -190 - 320 * (i - 1), AchievementManager.instance.achievements[i].GetAchievementData());
            }
            catch
            {
                print("smthng wrong with menuviews loadachievement");
            }
        }

    }

    public void FullScreen()
    {
        // Both branches leave the cursor confined and visible; only the fullscreen flag flips.
        if (Screen.fullScreen)
        {
            Screen.fullScreen = false;

            Cursor.lockState = CursorLockMode.Confined;
            Cursor.visible = true;
        }
        else
        {
            Screen.fullScreen = true;

            Cursor.lockState = CursorLockMode.Confined;
            Cursor.visible = true;
        }
    }
}
