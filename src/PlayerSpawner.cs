/*
 * On Start, creates one player from the prefab as a sibling of this spawner, placed at the
 * parent's origin. It gives the player this spawner's truncated integer local position and its
 * facing direction.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour
{
    public Direction direction;
    public Player playerPrefab;

    public void Spawn()
    {
        Player player = Instantiate(
            playerPrefab,
            Vector3.zero,
            Quaternion.identity,
            transform.parent
        );
        player.transform.localPosition = Vector3.zero;
        player.startX = (int) transform.localPosition.x;
        player.startY = (int) transform.localPosition.y;
        player.initialDirection = direction;
    }

    public void Start()
    {
        Spawn();
    }
}
