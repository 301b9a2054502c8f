/*
 * Spins its object continuously around world axes at speed degrees per second, also in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PS_LocalRotate : MonoBehaviour {

    public Vector3 speed;

	void Start () {

	} 
	
	void Update () {
        transform.Rotate(speed * Time.deltaTime, Space.World);
	}
}
