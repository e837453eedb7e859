/*
 * Every rndSpeed seconds, toggles two random objects in each group. The timer starts at 0.5, so
 * the first toggle comes after half an interval.
 */
using UnityEngine;

public class DiscoBall : MonoBehaviour {
    public gos[] goz;
    public float rndSpeed = .25f;
    float timer = .5f;

    void Update() {
        timer += Time.deltaTime / rndSpeed;
        if (timer >= 1) {
            timer = 0;
            for (int i = 0; i < goz.Length; i++) {
                int t = UnityEngine.Random.Range(0, goz[i].g.Length);
                int f = UnityEngine.Random.Range(0, goz[i].g.Length);
                // Equal picks move the second one two places on, wrapping: in a group of 5, 4
                // becomes 1. With one or two objects it lands back on the first, which is then
                // toggled twice.
                if (t == f) {
                    f += 2;

                    if (f >= goz[i].g.Length)
                        f %= goz[i].g.Length;
                }
                if (goz[i].g[t].active)
                    goz[i].g[t].SetActive(false);
                else
                    goz[i].g[t].SetActive(true);

                if (goz[i].g[f].active)
                    goz[i].g[f].SetActive(false);
                else
                    goz[i].g[f].SetActive(true);
            }
        }
    }
}
