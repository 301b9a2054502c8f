/*
 * Shows or hides a panel by setting its Image alpha to 1 or 0 and toggling its first child, whose
 * Text ChangeText updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideShowPanel : MonoBehaviour {

    Image theImage;
    GameObject theGameObjectText;
    Text theText;

	/// <summary>
	/// References are cached here, so Hide, Show and ChangeText work only after Start has run.
	/// </summary>
	void Start () {
        theImage = GetComponent<Image>();
        theGameObjectText = transform.GetChild(0).gameObject;
        theText = theGameObjectText.GetComponent<Text>();
	}

    public void Hide(){
        Color colorTemp = theImage.color;
        colorTemp.a = 0f;
        theImage.color = colorTemp;    

        theGameObjectText.SetActive(false);
    }

    public void Show(){
        Color colorTemp = theImage.color;
        colorTemp.a = 1f;
        theImage.color = colorTemp;    

        theGameObjectText.SetActive(true);
    }
	
    public void ChangeText(string newText){
        theText.text = newText;
    }
}
