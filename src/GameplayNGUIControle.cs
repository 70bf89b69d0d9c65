using UnityEngine;
using System.Collections;

/// <summary>
/// Per-button relay to the GameplayNGUI on "UI Root"; it disables this button's collider to block
/// double taps.
/// </summary>
public class GameplayNGUIControle : MonoBehaviour 
{
	public GameplayNGUI controle;
	
	void Start () 
	{
		controle = GameObject.Find("UI Root").GetComponent<GameplayNGUI>();
	}
	
	public void NextGanhou()
	{
		GetComponent<Collider>().enabled = false;
		controle.NextGanhou();
	}
	public void QuitPerdeu()
	{
		GetComponent<Collider>().enabled = false;
		controle.QuitPerdeu();
	}
	/// <summary>
	/// The paid buttons re-enable after 2 seconds, because the no-money prompt keeps the player on
	/// this screen; Continue only then, as a paid Continue leaves it.
	/// </summary>
	public void UsaExtratime()
	{
		GetComponent<Collider>().enabled = false;
		StartCoroutine("LiberaBotao");
		controle.Extratime();
	}
	public void UsaContinue()
	{
		GetComponent<Collider>().enabled = false;
		if(controle.precoContinue > OpcoesDeJogo.Instance.moedas) StartCoroutine("LiberaBotao");
		controle.Continue();
	}
	
	public void NextCampeao()
	{
		GetComponent<Collider>().enabled = false;
		controle.NextCampeao();
	}
	
	IEnumerator LiberaBotao()
	{
		yield return new WaitForSeconds(2);
		GetComponent<Collider>().enabled = true;
	}
}
