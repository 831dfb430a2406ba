/*
 * Wanders an enemy by choosing a random direction every 1.5 seconds, or whenever it bumps a
 * "pared" object. It moves at velocidad units per second and swaps between four facing sprites
 * instead of using an Animator. Sword hits take one health point each and destroy it at zero.
 * Touching the player takes one player health point unless the player's iniframes flag is already
 * set.
 */
using UnityEngine;

public class enemigo : MonoBehaviour
{
    public int salud;
    private SpriteRenderer spriteRenderer;
    public int velocidad;
    private int direccion;
    /// <summary>
    /// direccion starts at 0, so the enemy walks up for the first 1.5 seconds.
    /// </summary>
    private float timer = 1.5f;
    //  sprites
    public Sprite mirararriba;
    public Sprite mirarabajo;
    public Sprite mirarizquierda;
    public Sprite mirarderecha;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            timer = 1.5f;
            direccion = Random.Range(0, 4);
        }
        movimiento();
    }

    private void movimiento()
    {

        if (direccion == 0)
        {
            transform.Translate(0, velocidad * Time.deltaTime, 0);
            spriteRenderer.sprite = mirararriba;
        }
        else if (direccion == 1)
        {
            transform.Translate(0, -velocidad * Time.deltaTime, 0);
            spriteRenderer.sprite = mirarabajo;
        }
        else if (direccion == 2)
        {
            // Here 2 means left and 3 means right, the reverse of the numbering in donal and
            // player.
            transform.Translate(-velocidad * Time.deltaTime, 0, 0);
            spriteRenderer.sprite = mirarizquierda;
        }
        else if (direccion == 3)
        {
            transform.Translate(velocidad * Time.deltaTime, 0, 0);
            spriteRenderer.sprite = mirarderecha;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Espada")
        {
            salud--;
            if (salud <= 0)
            {
                Destroy(this.gameObject);
            }
            // Tells the sword to destroy itself on its next Update.
            GameObject.FindGameObjectWithTag("Espada").GetComponent<espada>().des = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject.GetComponent<player>().iniframes == false)
        {
            // Setting iniframes gives the player one second in which further contact does no
            // damage.
            GameObject.FindGameObjectWithTag("Player").GetComponent<player>().saludActual--;
            col.gameObject.GetComponent<player>().iniframes = true;
        }

        if (col.gameObject.tag=="pared")
        {
            // The new draw can repeat the current direction, so the enemy may keep pushing into
            // the same wall.
            direccion = Random.Range(0, 4);
        }
    }

}
