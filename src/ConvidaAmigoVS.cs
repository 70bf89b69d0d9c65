/*
 * Starts a friend challenge. If the player is not signed in to Play Games, it shows the
 * "ConectarGC" prompt; otherwise it opens the player selector and hides team selection.
 */
using UnityEngine;
using Prime31;

public class ConvidaAmigoVS : MonoBehaviour {

	public GameObject teamSelect, botaoTeamSelect;
	
	public void Convida () {
		if (!PlayGameServices.isSignedIn())
		{
		AnimaPrompts.Instance.qualPrompt = "ConectarGC";
		AnimaPrompts.Instance.PoePrompt();		
		
		}
		else
		{
		GPGMultiplayer.showPlayerSelector (1, 1, 1);
		OpcoesDeJogo.Instance.CHALLENGE = true;
		// Scaling to zero hides the team selection, and disabling the collider blocks taps on its
		// button.
		teamSelect.transform.localScale = Vector3.zero;
		botaoTeamSelect.GetComponent<Collider>().enabled = false;
		}	
		}
		
	}
