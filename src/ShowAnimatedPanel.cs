using UnityEngine;
using UnityEngine.UI;

public class ShowAnimatedPanel : MonoBehaviour
{
#pragma warning disable CS0618 // Type or member is obsolete

    public float finalScaleFactor = 3;
    public float timeScaling = 1.5f;
    public iTween.EaseType easeType = iTween.EaseType.easeOutExpo;
#pragma warning restore CS0618 // Type or member is obsolete

    Vector3 currentScale;
    Vector3 initScale;


    
    /// <summary>
    /// Captured once in Awake so that re-enabling scales from the original size rather than from an
    /// already enlarged one.
    /// </summary>
    void Awake () {
        initScale = gameObject.transform.localScale;
    }

    private void OnEnable()
    {
        // With the default factor 3 and a scale of (1,1,1), the target is (3,3,3).
        currentScale = finalScaleFactor * initScale;

        //This method scale panelAnim objectedd to be sized according to public variables
        iTween.ScaleTo(gameObject, iTween.Hash("scale", currentScale, "time", timeScaling, 
            "loopType", iTween.LoopType.none, "easeType", easeType, "oncomplete", "Done"));
        // Fades to transparent white over the same time as the scale tween.
        iTween.ColorTo(gameObject, new Color(1, 1, 1, 0), timeScaling);

    }

    /// <summary>
    /// Called by iTween through the "oncomplete" message when the scale tween ends; the panel
    /// exists only for one animation.
    /// </summary>
    public void Done()
    {
        Destroy(gameObject); //Destroying also the animation panel since it not needed anymore
    }

}
