using UnityEngine;

public class ItemManager : MonoBehaviour {
    public static ItemManager instance;

    // One per items value, in enum order: the hand animation used while that item is held.
    public HandAnim[] anims;

    private void Awake() {
        if (instance != null && instance != this) {
            Destroy(this.gameObject);
        }
        else {
            instance = this;
        }
    }

    public HandAnim GetAnim(items item) {
        return anims[(int)item];
    }
}
