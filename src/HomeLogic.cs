/*
 * Places a player's home as a 2 by 2 block in the CollisionEngine grid at a random free spot, and
 * moves it when touched or every TIME_BETWEEN_HOME_MOVEMENT seconds. It registers itself as the
 * occupant, so a player head entering the block finds the HomeUsesPlayer on the same GameObject.
 */
using System;
using UnityEngine;

public class HomeLogic : MonoBehaviour
{    
    [Tooltip("Player asociado a este home")]
    public Player player;
    public GameObject homeEffect;

	Vector2 position;

    private static readonly System.Random randomGenerator = new System.Random();
    private float lastMoveRandomTimestamp = 0.0f;
    private const float delayBetweenRandomMoves = Constantes.TIME_BETWEEN_HOME_MOVEMENT; // En segundos


    public void OnEnable()
    {
        SetRandomPosition();
    }

    public void OnDisable()
    {
        CollisionEngine.Instance.RemoveRect(CurrentPosition(), 2, 2);
    }

    public void MoveRandom()
    {
        // The old block is cleared first, so the new position may reuse its cells.
        CollisionEngine.Instance.RemoveRect(CurrentPosition(), 2, 2);
        SetRandomPosition();
    }

    private void SetRandomPosition()
    {
        CollisionEngine engine = CollisionEngine.Instance;

        do{
            // Next's upper bound is exclusive, so with tamX 20 x runs 0 to 18 and the block's
            // second column, 19, stays inside the grid; the loop retries until the block is free.
            position = new Vector2(randomGenerator.Next(0, (int)engine.tamX - 1), randomGenerator.Next(0, (int)engine.tamY - 1));
        }while(!engine.IsRectFree(this.position, 2, 2));

        engine.PutRect(this, position, 2, 2);
        // One grid cell equals one local unit.
        transform.localPosition = new Vector3(position.x, position.y);
        this.lastMoveRandomTimestamp = Time.time;

    }
	
    internal void HomeTouchEffect()
    {
        GameObject effect = GameObject.Instantiate(this.homeEffect, transform.position, Quaternion.identity);
        Destroy(effect, 5f);
    }

    public Vector2 CurrentPosition()
    {
        return position;
    }

    public void Update()
    {
        if(Time.time - lastMoveRandomTimestamp > delayBetweenRandomMoves){
            MoveRandom();
        }
    }
}
