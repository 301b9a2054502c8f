/*
 * Each time the object is enabled, fades its Image from half-transparent white to fully
 * transparent over two seconds, using the shared color coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using Pada1.Utils;

public class HelpChangeMode : MonoBehaviour
{

    public void OnEnable() {
        Show();
    }

    public void Show() {
        Image image = GetComponent<Image>();

        Color initColor = new Color32(255, 255, 255, 128);
        Color endColor = new Color32(255, 255, 255, 0);

        StartCoroutine(BasicAnims.ColorAnimCoroutine(image, initColor, endColor, 2, null));
    }

}
