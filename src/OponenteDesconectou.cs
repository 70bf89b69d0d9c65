/*
 * Handles an opponent disconnecting: it sets the "OponenteDesconectou" prompt, calls TiraPrompt
 * and switches to PromptMenu.
 */
using UnityEngine;

public class OponenteDesconectou : MonoBehaviour {

	public GameObject lente, prompt;

	public void Desconectou () {
		AnimaPrompts.Instance.qualPrompt = "OponenteDesconectou";
		AnimaPrompts.Instance.TiraPrompt();
		ControlaMenus.Instance.menuNovo = "PromptMenu";
		ControlaMenus.Instance.TrocaMenus();
		
	}
}
