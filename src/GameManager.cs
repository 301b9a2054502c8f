/*
 * Runs the match state: the ranking of joined players, the current game mode and a timed window in
 * which a player may switch modes. Players join through AddPlayer and earn points through
 * AddPointsToPlayer. Reaching their own home opens a switch window, and an action press inside it
 * calls FlipGameType, which swaps the background, timer style, effect and audible music. The
 * GetRewardFor and GetLossFor methods return Player method names, so the mode also decides whether
 * a home visit grows or shrinks a player and speeds or slows it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public struct RankElement {

    public string Name;
    public int Score;

    public string DataAsString(){
        return Name + ":" + Score.ToString();
    }
}

public class GameManager : MonoBehaviour {

    public uint numPlayers = 4;

    public GameObject gameField;
	public GameObject menuPanel;
    public GameObject rankingPanel;
	public GameType currentGameType { get; set; }    
    /// <summary>
    /// Indexed by the Constantes.Tags player index; true while that player's switch window is open.
    /// </summary>
    bool[] changeGameRequest = new bool[] {false, false, false, false};
    // Own-home visits per player, so only the latest visit's revoke closes the window.
    int[] changeGameVisits = new int[] {0, 0, 0, 0};
	public FeedbackChangeGame playerHud;
    public TimeCounterController timer;
    public AudioSource tronMusic, pillaPillaMusic;
	public static GameManager instance;
    public List<RankElement> ranking;
    bool canChangeGameType;
    public GameObject TronEffect, PillaPillaEffect;

    void Awake()
    {
		if(instance == null){
			instance = this;
		}
        if(ranking == null){
            ranking = new List<RankElement>();
        }
        
        Restart();
    }

    public void Start()
    {
        playerHud.ShowAll("Action to start");
    }

    /// <summary>
    /// The player's tag serves as its ranking name and picks the HUD panel to hide.
    /// </summary>
    public void AddPlayer(string name){
        RankElement newElement;
        newElement.Name = name;
        newElement.Score = 0;
        ranking.Add(newElement);
		playerHud.HideElementByTag(name);
    }

    /// <summary>
    /// Player.Action starts the match when this is still zero.
    /// </summary>
    public int GetCurrentNumPlayers(){
        return ranking.Count;
    }

    /// <summary>
    /// Resets to Tron mode with its background and empties the ranking.
    /// </summary>
    void Restart(){
        Camera.main.backgroundColor = Constantes.Tron.BG_COLOR;         
        currentGameType = GameType.TRON;
        ranking.Clear();
    }

    string printRanking(){
        string temp = "";
        foreach (RankElement item in ranking)
        {
           temp += item.DataAsString();
           temp += "  ";
        }

        return temp;
    }

	public void AddPointsToPlayer(string playerName, int points)
	{
		// RankElement is a struct, so the list hands back a copy, which is changed and written
		// back. The list is then sorted by descending score: scores 3 and 7 end up as 7 then 3.
		int id = ranking.FindIndex(x => x.Name == playerName);           
		if(id >= 0)
		{
			RankElement temp = ranking[id];
			temp.Score += points;
			ranking[id] = temp;
            ranking.Sort(delegate(RankElement r1, RankElement r2) { return -1*r1.Score.CompareTo(r2.Score);});
		}

	}

    public int getPlayerPoints(string playerName){
        int index = ranking.FindIndex(x => x.Name == playerName);           
        if(index >= 0)
        {
            return ranking[index].Score;
        }      
        else return 0;
    }

	/// <summary>
	/// Each own-home visit starts a new revoke coroutine; only the latest one closes the window.
	/// </summary>
	public void AllowChangeGameType(string playerTag)
	{
		int index = Constantes.Tags.TagToInt(playerTag);
		if(index >= 0)
		{
			changeGameRequest[index] = true;
	        playerHud.ShowElementByTag(playerTag);
			Debug.Log("Puedes cambiar de juego");
			StartCoroutine(RevokeChangeGameType(index, ++changeGameVisits[index]));
		}
	}

	/// <summary>
	/// Example: visits at 0 s and 2 s get numbers 1 and 2; the first coroutine wakes at 3 s, sees 2
	/// and does nothing, and the second closes the window at 5 s.
	/// </summary>
	IEnumerator RevokeChangeGameType(int playerIndex, int visit)
	{
		yield return new WaitForSeconds(Constantes.TIME_CHANGE_GAME);
		if(visit == changeGameVisits[playerIndex])
			ChangeRevoked(playerIndex);
	}

	private void ChangeRevoked(int playerIndex)
	{
		changeGameRequest[playerIndex] = false;
		playerHud.HideElementByTag(Constantes.Tags.IntToTag(playerIndex));
		Debug.Log("YA NO puedes cambiar de juego");
	}

	/// <summary>
	/// Acts only while that player's window is open, and closes it after switching, so one visit
	/// allows one flip.
	/// </summary>
	public void FlipGameType(string playerTag)
	{
		int index = Constantes.Tags.TagToInt(playerTag);
		if(changeGameRequest[index]){
			if (currentGameType == GameType.TRON) {
				currentGameType = GameType.PILLA_PILLA;

				Camera.main.backgroundColor =  Constantes.PillaPilla.BG_COLOR;
                timer.SetDark(true);
                Instantiate(PillaPillaEffect);
            } else {
				currentGameType = GameType.TRON;

				Camera.main.backgroundColor = Constantes.Tron.BG_COLOR;
                timer.SetDark(false);
                Instantiate(TronEffect);
            }

            // Both tracks keep playing from PlayGame; switching only changes which one is audible.
            if(tronMusic != null){
                tronMusic.volume = currentGameType == GameType.TRON ? 1f : 0f;
            }

            if(pillaPillaMusic){
                pillaPillaMusic.volume = currentGameType == GameType.TRON ? 0f : 1f;
            }

            ChangeRevoked(index);
			Debug.Log(currentGameType);
		}
	}

    /// <summary>
    /// Starts the countdown and both tracks with only Tron audible, since the game begins in Tron
    /// mode.
    /// </summary>
    public void PlayGame(){
		menuPanel.SetActive(false);
        timer.LaunchCounter(Constantes.TIME_GAMEPLAY);
        Instantiate(TronEffect);
        
        if (tronMusic != null)
        {
            tronMusic.Play();
            tronMusic.volume = 1f;
        }

        if(pillaPillaMusic){
            pillaPillaMusic.Play();
            pillaPillaMusic.volume = 0f;
        }
    }
    /// <summary>
    /// The AudioSource on this object plays the end sound.
    /// </summary>
    public void FinishGame(){
        gameField.SetActive(false);
        rankingPanel.SetActive(true);
        playerHud.ShowAll("Action to restart");
        GetComponent<AudioSource>().Play();

        if (tronMusic != null)
        {
            tronMusic.Stop();
        }
        if (pillaPillaMusic){
            pillaPillaMusic.Stop();
        }
    }

    /// <summary>
    /// These strings are invoked by name on Player by HomeUsesPlayer, so they must match Grow,
    /// Shrink, IncreaseSpeed and DecreaseSpeed exactly; Pilla Pilla swaps rewards and losses
    /// relative to Tron.
    /// </summary>
    public string GetRewardForLength(){
        if(currentGameType == GameType.PILLA_PILLA){
            return "Shrink";
        }else{
            return "Grow";
        }
    }

    public string GetLossForLength(){
        if(currentGameType == GameType.PILLA_PILLA){
            return "Grow";
        }else{
            return "Shrink";
        }
    }

    public string GetRewardForSpeed(){
        if(currentGameType == GameType.PILLA_PILLA){
            return "IncreaseSpeed";
        }else{
            return "DecreaseSpeed";
        }
    }

    public string GetLossForSpeed(){
        if(currentGameType == GameType.PILLA_PILLA){
            return "DecreaseSpeed";
        }else{
            return "IncreaseSpeed";
        }
    }
}
