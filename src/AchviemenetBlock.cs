/*
 * Fills one row of an achievement list, placing it under a parent and showing either the colour or
 * the grey icon along with localized texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchviemenetBlock : MonoBehaviour {
    public Image icon;
    public Text aName;
    public Text aDescription; 

    RectTransform myRect;

	// Use this for initialization
	void Start () {
        myRect = this.GetComponent<RectTransform>();
	}

    /// <summary>
    /// Runs Start at once so myRect is cached before Setup, which can be called before Unity would
    /// run Start.
    /// </summary>
    public void OnInstantiate() {
        Start();
    }

    public void Setup(Transform parent, float pos, AchievementData ach) {
        transform.SetParent(parent);

        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        myRect.anchorMin = Vector2.up;
        myRect.anchorMax = Vector2.one;
        myRect.pivot = new Vector2(.5f, .5f);
        myRect.localScale = Vector3.one;
        // The row is anchored to the top, spans the full width, and is 300 units tall centred on
        // pos: pos -200 gives bottom -350 and top -50.
        myRect.offsetMax = new Vector2(0, (pos + 150));
        myRect.offsetMin = new Vector2(0, (pos - 150));

        if (ach.isGot) {
            icon.sprite = ach.image;
        }
        else {
            icon.sprite = ach.imageGrey;
        }
        aName.text = ach.name[(int)SettingManager.instance.currentSettings.language];
        aDescription.text = ach.description[(int)SettingManager.instance.currentSettings.language];
    }
}
