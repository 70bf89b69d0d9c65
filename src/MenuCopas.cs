/*
 * Drives the cup selection menu: three cup buttons with captions, a bar and Back, scaled in and
 * out with iTween. PoeMenu also handles the first-run tutorial, locking the second and third
 * buttons and pulsing a hand sprite. It then marks whichever cup the save file lists as current
 * with a notification and its round from OpcoesDeJogo. TiraMenu shrinks everything and, when the
 * saved current cup equals qualCopa, also shrinks the scene object BarraMaisResources. The
 * Tutorial coroutine starts its looping tween only after the hand's grow tween has finished.
 */
using UnityEngine;
using System.Collections;

public class MenuCopas : MonoBehaviour {

    public GameObject MenuCopasBotao1;
    public GameObject MenuCopasBotao2;
    public GameObject MenuCopasBotao3;

    public GameObject MenuCopasTexto1;
    public GameObject MenuCopasTexto2;
    public GameObject MenuCopasTexto3;

    public GameObject MenuCopasBarra;
    public GameObject MenuCopasBack;
	/// <summary>
	/// Compared with the saved CopaAtual in TiraMenu; it is never assigned in this class.
	/// </summary>
	public string qualCopa;
    public UISprite MaoTutorial;
    public GameObject notifBrasil;
    public GameObject notifEuropa;
    public GameObject notifMundo;
    public UILabel roundBrasil;
    public UILabel roundEuropa;
    public UILabel roundMundo;
    public void PoeMenu()
    {
        // The bar starts at zero width but full height, so it unrolls sideways instead of growing
        // from a point.
        MenuCopasBarra.transform.localScale = new Vector3(0f, 1f, 1f);
        MenuCopasBotao1.transform.localScale = Vector3.zero;
        MenuCopasBotao2.transform.localScale = Vector3.zero;
        MenuCopasBotao3.transform.localScale = Vector3.zero;
        MenuCopasTexto1.transform.localScale = Vector3.zero;
        MenuCopasTexto2.transform.localScale = Vector3.zero;
        MenuCopasTexto3.transform.localScale = Vector3.zero;
        MenuCopasBack.transform.localScale = Vector3.zero;
        MaoTutorial.transform.localScale = Vector3.zero;

        iTween.ScaleTo(MenuCopasBarra, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuCopasBotao1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuCopasBotao2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuCopasBotao3, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuCopasTexto1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuCopasTexto2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuCopasTexto3, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
        // With the tutorial flag at 0, the second and third buttons lose their colliders, Back
        // stays hidden, and the hand grows over 0.5 s.
        if (ES2.Load<int>(Funcoes.dataPath + "tag=tutorial")==0)
            { StartCoroutine("Tutorial");MenuCopasBotao2.GetComponent<Collider>().enabled=false;MenuCopasBotao3.GetComponent<Collider>().enabled=false;
            iTween.ScaleTo(MaoTutorial.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack")); }
        else
            { iTween.ScaleTo(MenuCopasBack, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack")); }
		// There is no default case: a save with no current cup, or an unknown name, shows no
		// notification. Notification scales are never reset here, so they keep any earlier value.
		switch(ES2.Load<string>(Funcoes.dataPath + "tag=CopaAtual"))
		{
            case "BRASIL":notifBrasil.transform.localScale = new Vector3(1f,1f,1f);roundBrasil.text = OpcoesDeJogo.Instance.round.ToString();
                break;
            case "EUROPA":notifEuropa.transform.localScale = new Vector3(1f, 1f, 1f); roundEuropa.text = OpcoesDeJogo.Instance.round.ToString();
                break;
            case "MUNDO": notifMundo.transform.localScale = new Vector3(1f, 1f, 1f); roundMundo.text = OpcoesDeJogo.Instance.round.ToString();
                break;
		}
    }

    public void TiraMenu()
    {
		if(ES2.Load<string>(Funcoes.dataPath + "tag=CopaAtual") == qualCopa){
		// The object is looked up by name when the menu closes, and it is shrunk only when the
		// saved cup matches qualCopa.
		iTween.ScaleTo(GameObject.Find("BarraMaisResources"), iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.4f, "easeType", "easeInBack"));
		}
        iTween.ScaleTo(MenuCopasBarra, iTween.Hash("scale", new Vector3(0f, 1f, 1f), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuCopasBotao1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuCopasBotao2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuCopasBotao3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuCopasTexto1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuCopasTexto2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuCopasTexto3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuCopasBack, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MaoTutorial.gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.5f, "easeType", "easeInBack"));
    }

    IEnumerator Tutorial()
    {
        // The 0.7 s wait outlasts the hand's 0.5 s grow, so the endless ping-pong between 1 and
        // 1.2 starts only once the grow has settled.
        yield return new WaitForSeconds(0.7f);
        iTween.ScaleTo(MaoTutorial.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.9f, "easeType", "easeOutBack","looptype","pingpong"));
    }
}
