/*
 * Keeps this object under objectToFollow at a fixed height, copying only its x and z every frame.
 */
using UnityEngine;

public class Sombra : MonoBehaviour {

	// Public variables
	
	public Transform objectToFollow;
	public Vector3 offset;
	public Color colorMat;
	void Awake () {
	}
	
	void Update () {
			
		transform.position = new Vector3(objectToFollow.position.x,0.01580084f,objectToFollow.position.z);
		}
}
