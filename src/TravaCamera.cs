/*
 * Locks or unlocks camera movement by setting travaMovimento to 1 or 0, on CamMove in CPU matches
 * and on CamMoveVS otherwise.
 */
using UnityEngine;

public class TravaCamera : MonoBehaviour
{
	public CamMove camScript;
	public CamMoveVS camScriptVS;

	public void Trava()
	{
		if (OpcoesDeJogo.Instance.CPU == true)
		{
			camScript.travaMovimento = 1;
		}
		else{
			camScriptVS.travaMovimento = 1;
		}
			
	}
	
	public void Destrava()
	{
		if (OpcoesDeJogo.Instance.CPU == true)
		{
			camScript.travaMovimento = 0;
		}
		else
		{
			camScriptVS.travaMovimento= 0;
		}
			
	}
}
