/*
 * Gives the renderer one material picked at random on Awake. The integer Random.Range excludes its
 * maximum, so any index from 0 to Length-1 can be chosen. SetMaterial records the choice and
 * assigns it.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class RandomTexture : MonoBehaviour {

    public Material[] materials;
    public Material appliedMaterial;
    
    Renderer renderer;

	private void Awake()
	{
        renderer = GetComponent<Renderer>();
        if (materials != null && materials.Length > 0)
        {
             SetMaterial(materials[(Random.Range (0, materials.Length))]);
        }
    }
	
	// Update is called once per frame
	void Update () {
	    	
	}

    public void SetMaterial(Material mat)
    {
        appliedMaterial = mat;
        renderer.material = mat;
    }
}
