/*
 * Drives the per-player HUD panels, either all at once or one chosen by player tag, always setting
 * the text before showing or hiding.
 */
using UnityEngine;

public class FeedbackChangeGame : MonoBehaviour {

    public HideShowPanel[] panels;

    public void HideAll(string newText = "")
    {
        foreach (HideShowPanel item in panels)
        {
			item.ChangeText(newText);
            item.Hide();
        }
    }

    public void ShowAll(string newText = "")
    {
        foreach (HideShowPanel item in panels)
        {
			item.ChangeText(newText);
            item.Show();
        }
    }

    /// <summary>
    /// The tag's index from Constantes.Tags picks the panel, so panels must be ordered blue, red,
    /// green, yellow; unknown tags are ignored.
    /// </summary>
    public void ShowElementByTag(string tag, string newText = "My home, my rules"){
		int index = Constantes.Tags.TagToInt(tag);
		if(index >= 0)
        {
            this.panels[index].ChangeText(newText);
            this.panels[index].Show();   
        }
    }

    public void HideElementByTag(string tag, string newText = "My home, my rules"){
		int index = Constantes.Tags.TagToInt(tag);
		if(index  >= 0)
        {
	        this.panels[index].ChangeText(newText);
            this.panels[index].Hide();
            
        }
    }
}
