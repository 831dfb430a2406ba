using UnityEngine;

/// <summary>
/// Short lived sword effect that removes itself after timer seconds, 0.2 by default.
/// </summary>
public class particulaespada : MonoBehaviour
{
   public float timer = 0.2f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
