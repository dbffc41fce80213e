/*
 * Draws six IMGUI buttons, each naming a spot in the scene. A click stores that spot in
 * TargetPosition and starts Transition, which moves this object from where it is to the target
 * over transitionDuration. menuclicked is set for the whole move, so clicks during a transition
 * start nothing.
 */
using UnityEngine;
using System.Collections;

public class GUI_Button : MonoBehaviour {

    //Definir posiciones
    //Parte Castillo Interior
    public Vector3 PosCastle = new Vector3(-248f, 181f, 598f);
    //Parte Castillo Exterior
    public Vector3 PosTower = new Vector3(-241f, 180f, 236f);
    //Parte Casa
    public Vector3 PosHouse = new Vector3(-691f, 163f, 255f);
    //Parte Cascada
    public Vector3 PosWaterfall = new Vector3(447f, 93f, 177f);
    //Parte Bosque
    public Vector3 PosForest = new Vector3(447f, 102f, 455f);
    //Parte Objetos/Vallas
    public Vector3 PosObjects = new Vector3(153f, 25f, 723f);

    //Vector para transición
    private Vector3 TargetPosition = Vector3.zero;

	/// <summary>
	/// The length of a move in seconds at timeScale 1.
	/// </summary>
	public float transitionDuration = 2.5f;
	bool menuclicked;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	IEnumerator Transition() {
		menuclicked = true;
		float t = 0;
		Vector3 startingPos = transform.position;
		while(t < 1f) {
			// t grows by about 1/2.5 per second at the default duration and timeScale 1, so a move
			// takes about 2.5 s. At timeScale 0, t never grows and the move never ends.
			t += Time.deltaTime * (Time.timeScale/transitionDuration);
			// Lerp clamps t to 1, so the last step lands exactly on the target.
			transform.position = Vector3.Lerp(startingPos, TargetPosition, t);
			yield return 0;
		}
		menuclicked = false;
	}

    //Creación de botón con sus características
    void OnGUI()
    {
        // The button is drawn and its click is taken even while menuclicked blocks the move.
        if (GUI.Button(new Rect(15, 15, 200, 50), "Forest") && menuclicked == false)
        {
            TargetPosition = PosForest;
            StartCoroutine(Transition());
        }
		if (GUI.Button(new Rect(15, 100, 200, 50), "Castle Interior") && menuclicked == false)
        {
            TargetPosition = PosCastle;
            StartCoroutine(Transition());
        }
		if (GUI.Button(new Rect(15, 175, 200, 50), "Exterior Castle") && menuclicked == false)
        {
            TargetPosition = PosTower;
            StartCoroutine(Transition());
        }
		if (GUI.Button(new Rect(15, 250, 200, 50), "Waterfall") && menuclicked == false)
        {
            TargetPosition = PosWaterfall;
            StartCoroutine(Transition());
        }
		if (GUI.Button(new Rect(15, 325, 200, 50), "House") && menuclicked == false)
        {
            TargetPosition = PosHouse;
            StartCoroutine(Transition());
        }
		if (GUI.Button(new Rect(15, 400, 200, 50), "Objects/Fences") && menuclicked == false)
        {
            TargetPosition = PosObjects;
            StartCoroutine(Transition());
        }
    }
}
