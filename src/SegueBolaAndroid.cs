/*
 * Takes effect only in a multiplayer match, and destroys itself otherwise.
 */
using UnityEngine;

public class SegueBolaAndroid : MonoBehaviour {
	
	public Transform bola;
	
	void Awake () {
	
		if (!OpcoesDeJogo.Instance.MULTIPLAYER)
		{
		Destroy(gameObject);
		}
		else
		{
		
		// Uses the texture of the ball in use and hides the "puck" renderer; FixedUpdate copies
		// the ball's position and rotation every physics step.
		GetComponent<Renderer>().material.SetTexture ("_MainTex", Resources.Load("bola"+ES2.Load<int>("pinhockey.txt?tag=bolaEmUso"), typeof(Texture)) as Texture);
		GameObject.Find("puck").GetComponent<Renderer>().enabled = false;
		}
	}
		
	void FixedUpdate () {
		
				transform.position = bola.transform.position;
		        transform.rotation = bola.transform.rotation;
	}
}
