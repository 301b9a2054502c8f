/*
 * Shows a countdown as MM:SS, ticking once per second. When it ends, it hides its object and tells
 * GameManager to finish the game. LaunchCounter must run before SetDark, since it fetches the
 * label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeCounterController : MonoBehaviour
{

    private Text label;

    public void LaunchCounter(int seconds) {
        label = GetComponent<Text>();
        // Activation comes first because a coroutine cannot start on an inactive object.
        gameObject.SetActive(true);

        StartCoroutine(TimerCoroutine(seconds));
    }

    public void SetDark(bool dark) {
        if (dark) {
            label.color = Color.black;
        } else {
            label.color = Color.white;
        }
    }

    private IEnumerator TimerCoroutine(int seconds) {
        // Shows seconds + 1 values, ending at 0. For example, 3 displays 00:03, 00:02, 00:01,
        // 00:00 over about four seconds.
        do {
            UpdateLabel(seconds);
            yield return new WaitForSeconds(1);
            seconds--;
        } while (seconds >= 0);

        gameObject.SetActive(false);

        // Game is over, display highscores
        GameManager.instance.FinishGame();
    }

    private void UpdateLabel(int time) {
        // For example, 125 becomes 02:05.
        int minutes = time / 60;
        int seconds = time % 60;
        label.text = minutes.ToString("D2") + ":" + seconds.ToString("D2");
    }

}
