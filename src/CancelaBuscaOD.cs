/*
 * Forwards cancel and retry actions to the ProcuraOD matchmaking search.
 */
using UnityEngine;

public class CancelaBuscaOD : MonoBehaviour {

	public ProcuraOD procura;
	
	public void CancelaBusca () {
		
			procura.Desabilita();
		
	}
	
	public void Retry () {
		
			procura.Retry();
		
	}
}
