/*
 * Shows the GameManager score for the player matching this object's tag, rewriting the label only
 * when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCanvasController : MonoBehaviour
{
    private int currentPlayerPoints = -1;
    public Text pointsLabel;

    void Update() {
        int points = GameManager.instance.getPlayerPoints(gameObject.tag);

        if (points != currentPlayerPoints) {
            currentPlayerPoints = points;
            pointsLabel.text = "" + currentPlayerPoints;
        }
    }
}
