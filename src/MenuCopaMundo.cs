/*
 * Opens and closes the world cup menu, following the same pattern as MenuCopaEuropa with "MUNDO"
 * as the cup name. PoeMenu loads the Copa scene at once when that cup is saved as current.
 * Otherwise it records the cup in OpcoesDeJogo, unlocks teams and scales the pieces in; TiraMenu
 * scales them out.
 */
using UnityEngine;

public class MenuCopaMundo : MonoBehaviour {

    public GameObject MenuCopaMNDLinha1;
    public GameObject MenuCopaMNDLinha2;

    public GameObject MenuCopaMNDBack;

    public GameObject MenuCopaMNDTitulo;

    public void PoeMenu()
    {
		// A saved cup other than "MUNDO", or none at all, falls through to the menu animation
		// below.
		if(ES2.Load<string>(Funcoes.dataPath + "tag=CopaAtual") == ("MUNDO")){Destroy(ControlaMenus.Instance); Destroy(AnimaPrompts.Instance); Application.LoadLevel("Copa");}
        // The title is left at its current scale; the other three pieces start from zero.
        MenuCopaMNDLinha1.transform.localScale = Vector3.zero;
        MenuCopaMNDLinha2.transform.localScale = Vector3.zero;
        MenuCopaMNDBack.transform.localScale = Vector3.zero;
		OpcoesDeJogo.Instance.qualCopa = "MUNDO";
		VerificaTimesTournament();
        iTween.ScaleTo(MenuCopaMNDLinha1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuCopaMNDLinha2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuCopaMNDBack, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCopaMNDTitulo, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "easeType", "easeOutBack"));
    }
	
	public void TiraMenu()
	{
		
		// Closing reverses the opening speeds: row 1 and the title take 0.6 s, while row 2 and
		// Back take 0.3 s.
		iTween.ScaleTo(MenuCopaMNDLinha1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopaMNDLinha2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopaMNDBack, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopaMNDTitulo, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
	}

	/// <summary>
	/// With a count of 10 it reads time1 to time10; with 9 or fewer it does nothing. Names with no
	/// name + "TOUR" object are skipped.
	/// </summary>
	void VerificaTimesTournament () {
		int contador = ES2.Load<int>(Funcoes.dataPath + "tag=" + "contagemTimes");
		if(contador >9){
			for(int count = 1; count <= contador; count ++){
				string nomeTime = ES2.Load<string>(Funcoes.dataPath + "tag=" + "time" + count.ToString());
				if((GameObject.Find(nomeTime + "TOUR")) && (nomeTime + "TOUR" == GameObject.Find(nomeTime + "TOUR").name)){
					GameObject TimeBotao = GameObject.Find(nomeTime + "TOUR");
					TimeBotao.GetComponent<EscolheTime>().usar = 1;
					foreach(Transform child in TimeBotao.transform){
						if(child.name == "Cadeado"){child.GetComponent<UISprite>().enabled = false;}
					}
				}
			}
		}
	}
}
