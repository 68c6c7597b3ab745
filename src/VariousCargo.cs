using UnityEngine;

[System.Serializable]
public class Cargo
{
    public GameObject[] objects;
}

public class VariousCargo : MonoBehaviour {

    public Cargo[] cargos;

	/// <summary>
	/// Keeps one random cargo set and destroys the objects of every other set.
	/// </summary>
	void Awake () {
        // An empty cargos array gives keptCargo 0, and the loop then does nothing.
        int keptCargo = Random.Range(0, cargos.Length);

        for (int i = 0; i < cargos.Length; i++)
        {
            if(i != keptCargo)
            {
                for (int j = 0; j < cargos[i].objects.Length; j++)
                {
                    Destroy(cargos[i].objects[j]);
                }
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
