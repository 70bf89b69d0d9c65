/*
 * Animates the European cup purchase menu in and out and marks teams that were already bought.
 * PoeMenu stores "EUROPA" in OpcoesDeJogo.Instance.qualCopa, collapses its bars and items, tweens
 * them back to full scale, and then calls VerificaTimes. TiraMenu tweens everything back to zero.
 */
using UnityEngine;

public class MenuCompraEuropa : MonoBehaviour
{
	public GameObject MenuCompraEUROLinha1;

	public GameObject MenuCompraEUROLinha2;

	public GameObject MenuCompraEUROBack;

	public GameObject MenuCompraEUROBarra1;

	public GameObject MenuCompraEUROBarra2;

	public GameObject MenuTacasEURO;

	public void PoeMenu()
	{
		OpcoesDeJogo.Instance.qualCopa = "EUROPA";
		// Both bars start at zero width with their height kept, so their tweens stretch them
		// sideways; the other items start at zero scale.
		this.MenuCompraEUROBarra1.transform.localScale = new Vector3(0f, 1f, 1f);
		this.MenuCompraEUROBarra2.transform.localScale = new Vector3(0f, 1f, 1f);
		this.MenuCompraEUROLinha1.transform.localScale = Vector3.zero;
		this.MenuCompraEUROLinha2.transform.localScale = Vector3.zero;
		this.MenuCompraEUROBack.transform.localScale = Vector3.zero;
		this.MenuTacasEURO.transform.localScale = Vector3.zero;
		iTween.ScaleTo(this.MenuCompraEUROBarra1, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.4f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuCompraEUROBarra2, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.5f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuCompraEUROLinha1, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuCompraEUROLinha2, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.6f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuCompraEUROBack, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.9f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuTacasEURO, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.9f,
			"easeType",
			"easeOutBack"
		}));
		this.VerificaTimes();
	}

	public void TiraMenu()
	{
		// The bars shrink to zero width only, while the lines, back button and trophies shrink to
		// (0, 0, 1).
		iTween.ScaleTo(this.MenuCompraEUROBarra1, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 1f, 1f),
			"time",
			0.5f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuCompraEUROBarra2, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 1f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuCompraEUROLinha1, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.6f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuCompraEUROLinha2, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuCompraEUROBack, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuTacasEURO, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeInBack"
		}));
	}

	private void VerificaTimes()
	{
		// Reads the team purchase count from the ES2 save file. Nothing is marked until the count
		// exceeds 9: a count of 9 changes nothing, while 12 walks the tags time1 to time12.
		int contagemTimes = ES2.Load<int>("pinhockey.txt?tag=contagemTimes");
		if (contagemTimes > 9)
		{
			for (int i = 1; i <= contagemTimes; i++)
			{
				string nomeTime = ES2.Load<string>("pinhockey.txt?tag=time" + i);
				// GameObject.Find treats a slash as a hierarchy path, so the name comparison skips
				// saved names that resolve to an object with a different name; names with no
				// matching object are skipped too.
				if (GameObject.Find(nomeTime) && nomeTime == GameObject.Find(nomeTime).name)
				{
					GameObject TimeBotao = GameObject.Find(nomeTime);
					// A bought team's button stops receiving clicks, its TimeValor price child
					// shrinks to nothing and its Comprado sprite is shown; only direct children
					// are checked.
					TimeBotao.GetComponent<Collider>().enabled = false;
					foreach (Transform child in TimeBotao.transform)
					{
						if (child.name == "TimeValor")
						{
							child.localScale = Vector3.zero;
						}
						if (child.name == "Comprado")
						{
							child.GetComponent<UISprite>().enabled = true;
						}
					}
				}
			}
		}
	}
}
