/*
 * When Gira is called, the object pops in from zero scale while spinning about z for tempo
 * seconds.
 */
using UnityEngine;

public class GiraEstrelas : MonoBehaviour
{
	public float tempo = 2;
	
	public void Gira()
	{
		transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", tempo/5, "delay", tempo/5, "easeType", "easeOutBack"));
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0,0,-1500), "time", tempo));
	}
}
