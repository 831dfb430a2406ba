using UnityEngine;

/// <summary>
/// Shows the boss's health as one of three sprites.
/// </summary>
public class vida : MonoBehaviour
{
    public Sprite vida3;
    public Sprite vida2;
    public Sprite vida1;
    private int saludDonal;
    private SpriteRenderer spriteRenderer;
    private int vid = 3;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Looks up the boss by tag every frame; once it is destroyed the last sprite stays shown.
        GameObject jefe = GameObject.FindGameObjectWithTag("donal");
        if (jefe == null)
        {
            return;
        }
        saludDonal = jefe.GetComponent<donal>().salud;
        // Health above 3 or at 0 keeps the last sprite shown.
        if(this.saludDonal == 3)
        {
            spriteRenderer.sprite = vida3;
        }
        else if (this.saludDonal == 2)
        {
            spriteRenderer.sprite = vida2;
        }
        else if (this.saludDonal == 1)
        {
            spriteRenderer.sprite = vida1;
        }
    }
}
