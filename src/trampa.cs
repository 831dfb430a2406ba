/*
 * Switches a trap between trampa1 (resting) and trampa2 (armed) every tiempo seconds. While the
 * trap is armed and the player is inside its trigger, it takes one health point and sets the
 * player's iniframes.
 */
using UnityEngine;

public class trampa : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    public Sprite trampa1;
    public Sprite trampa2;
    public float tiempo;
    private float t;
    private bool activada;
    public bool esta;
    private bool auch;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // The first switch comes after one full period.
        t = tiempo;
    }

    // Update is called once per frame
    void Update()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        t -= Time.deltaTime;
        if (t <= 0)
        {
            if (activada == false)
            {
                spriteRenderer.sprite = trampa2;
                activada = true;
                t = tiempo;
                // auch is cleared only when the trap arms. A player who stays inside is therefore
                // hurt once per armed phase.
                auch = false;
            }
            else
            {
                spriteRenderer.sprite = trampa1;
                activada = false;
                t = tiempo;
            }
        }

        if (activada == true && esta == true && auch == false)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<player>().saludActual -= 1;
            GameObject.FindGameObjectWithTag("Player").GetComponent<player>().iniframes = true;
            auch = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // An entry made while the player is blinking is ignored, so the player must leave and
        // re-enter to be caught.
        if(col.gameObject.tag=="Player" && col.gameObject.GetComponent<player>().iniframes == false)
        {
            esta = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag== "Player")
        {
            esta = false;
        }
    }
}
