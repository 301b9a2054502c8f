/*
 * When enabled, walks the GameManager ranking in order and creates, under this object, each item
 * prefab whose tag matches a ranked name. It reloads the current scene when any configured
 * continue button is pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RankingController : MonoBehaviour
{
    public PlayerCanvasController[] itemsPrefabs;
    public string[] continueButtons;

    private void OnEnable() {
        List<RankElement> ranking = GameManager.instance.ranking;

        foreach (RankElement e in ranking) {
            string tag = e.Name;

            // Obtenemos su canvas en el prefab
            foreach (PlayerCanvasController prefab in itemsPrefabs) {
                // Every prefab sharing the tag is created, not just the first.
                if (prefab.gameObject.tag == tag) {
                    Instantiate(prefab, transform);
                }
            }

            Debug.Log(e.Name + ": " + e.Score);
        }
    }

    private void Update() {
        foreach(string button in continueButtons) {
            if (Input.GetButtonDown(button)) {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
    }
}
