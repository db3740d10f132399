using UnityEngine;

/// <summary>
/// Destroys its object lifeTime seconds after Start, used for one-shot sound instances.
/// </summary>
public class SfxLifeTime : MonoBehaviour
{

    public float lifeTime;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, lifeTime);



    }
}
