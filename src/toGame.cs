using UnityEngine;
using UnityEngine.UI;

public class toGame : MonoBehaviour {

	float alpha;
	Image im;
	// Use this for initialization
	void Start () {
		im = GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Fades to black over 2 seconds, then loads scene index 1.
		alpha += Time.deltaTime/2;
		im.color = new Color (0, 0, 0, alpha);
		if (alpha >= 1) {
			Application.LoadLevel (1);
		}
	}
}
