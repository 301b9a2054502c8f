/*
 * Decides what happens when a player head runs into a home. The owner, matched by tag, gets the
 * mode's length and speed rewards, two points and a game-switch window. Any other player earns one
 * point while the home's owner takes the losses. Either way the home plays its effect and sound
 * and jumps elsewhere.
 */
using UnityEngine;

public class HomeUsesPlayer : ISmartObject
{
    HomeLogic logicComponent;

    void Start()
    {
        this.logicComponent = GetComponent<HomeLogic>();
    }

    public override bool UseMe(Player thePlayer)
    {
		if(thePlayer.gameObject.CompareTag(this.gameObject.tag)){		
			thePlayer.Invoke(GameManager.instance.GetRewardForLength(), 0f);
			thePlayer.Invoke(GameManager.instance.GetRewardForSpeed(), 0f);
			GameManager.instance.AddPointsToPlayer(thePlayer.gameObject.tag, Constantes.Points.POINTS_WIN_MYHOME);      
			GameManager.instance.AllowChangeGameType(thePlayer.tag);
		} else {
			logicComponent.player.Invoke(GameManager.instance.GetLossForLength(), 0f);
			logicComponent.player.Invoke(GameManager.instance.GetLossForSpeed(), 0f);
			GameManager.instance.AddPointsToPlayer(thePlayer.gameObject.tag, Constantes.Points.POINTS_WIN_OTHERHOME);      
		}

        logicComponent.HomeTouchEffect();
        logicComponent.MoveRandom();
		GetComponent<AudioSource>().Play();

		// Returning true lets the head move on into the cells the home just vacated.
		return true;
    }
}
