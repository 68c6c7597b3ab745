/*
 * Fades a blood decal by lowering its material's alpha cutoff, then destroys the parent object
 * after 10 seconds.
 */
using UnityEngine;

public class bloodPool : MonoBehaviour
{
    Material mat;
    float cutoff;
    float lifeTime;
    void Start()
    {
        mat = GetComponent<MeshRenderer>().material;
        cutoff = 1;
    }

    // Update is called once per frame
    void Update()
    {
        lifeTime += Time.deltaTime;
        if (lifeTime >= 10)
        {
            Destroy(transform.parent.gameObject);
        }
        if (cutoff > 0.05f)
        {
            // At 1/40 per second the cutoff falls only to about 0.75 before the 10-second destroy.
            cutoff -= Time.deltaTime / 40;
        }
        mat.SetFloat("_Cutoff", cutoff);
    }
}
