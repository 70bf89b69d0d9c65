using UnityEngine;

/// <summary>
/// The CPU match camera. It faces the way the side on turn (jogador) attacks, player 1 towards +z and the
/// CPU towards -z, so shots along its forward head for the other goal; it turns when vira is set, stays
/// behind the ball while ligado is 1, and lets player 1 aim by dragging unless travaMovimento is 1.
/// </summary>
public class CamMove : MonoBehaviour {

	public int travaMovimento, jogador = 1, vira, ligado = 1, gol;
	public GameObject cubo;
	public float distancia = 6f, altura = 2.5f;
	private float mira;
	private Transform bola;

	void Start () {
		bola = GameObject.Find("Bola").transform;
		Vira();
	}

	void Update () {
		if (vira == 1)
		{
			Vira();
			vira = 0;
		}
		if (jogador == 1 && travaMovimento != 1)
			mira += Input.GetAxis("Mouse X");
		transform.rotation = Quaternion.Euler(0f, mira, 0f);
		// During a goal the camera holds where it is.
		if (ligado == 1 && gol == 0)
			transform.position = bola.position - transform.forward * distancia + new Vector3(0f, altura, 0f);
	}

	void Vira () {
		mira = jogador == 1 ? 0f : 180f;
	}
}
