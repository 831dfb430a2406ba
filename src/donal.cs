/*
 * Moves an animated enemy one way at a time, flickers it after a sword hit, and removes it with a
 * spawned effect once its health runs out. Each frame, Update counts down three timers: one picks
 * the direction, one runs the blinking, and one runs the attack cycle. It then calls movimiento.
 * The enemy and the player share health and the iniframes flag. Touching the player costs one
 * point only while that flag is false, and the player's own Update clears it again after a second.
 */
using UnityEngine;

public class donal : MonoBehaviour
{
    private Animator anim;
    public float velocidad;
    private int dir;
    private bool mover;
    public int salud;
    private bool ini;
    private SpriteRenderer don;

    public float tiempo = 2.0f;
    private float init = 1.0f;
    private float atktime = 2.0f;

    public GameObject efectodonal;
    private bool puedeatk;
    public GameObject priyectil;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // Random.Range with int bounds excludes the upper bound, so dir is 0 to 3. That means up,
        // down, right or left, matching the Animator "dir" values the player uses.
        dir = Random.Range(0, 4);
        mover = true;
        don = GetComponent<SpriteRenderer>();
        puedeatk = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The first turn waits for the inspector value of tiempo. Every later turn comes 2 seconds
        // apart, and the same direction may be drawn again.
        tiempo -= Time.deltaTime;
        if (tiempo <= 0)
        {
            dir = Random.Range(0, 4);
            tiempo = 2f;
        }
        if (ini)
        {
            init -= Time.deltaTime;
            // A draw above 50 shows the sprite and one below 50 hides it. A draw of exactly 50
            // leaves it as it was, so the sprite flickers at random until init has run down one
            // second.
            int num = Random.Range(0, 100);
            if (num > 50)
            {
                don.enabled = true;
            }
            if (num < 50)
            {
                don.enabled = false;
            }
            if(init <= 0)
            {
                ini = false;
                init = 1f;
                don.enabled = true;
            }


        }
        movimiento();

        // Every 2 seconds puedeatk is set and atacar is called, which clears it again.
        atktime -= Time.deltaTime;
        if (atktime <= 0)
        {
            puedeatk = true;
            atktime = 2f;
            atacar();
        }
    }

    private void atacar()
    {
        if(puedeatk == false)
        {
            return;
        }

        puedeatk = false;
    }

    private void movimiento()
    {
        if (mover == false)
        {
            return;
        }

        if (dir == 0)
        {
            // Speed is scaled by deltaTime, so velocidad is in units per second. The Animator's
            // "dir" parameter picks the matching walk cycle.
            transform.Translate(0, velocidad * Time.deltaTime, 0);
            anim.speed = 1;
            anim.SetInteger("dir", 0);
        }
        else if (dir == 1)
        {
            transform.Translate(0, -velocidad * Time.deltaTime, 0);
            anim.speed = 1;
            anim.SetInteger("dir", 1);
        }
        else if (dir == 2)
        {
            transform.Translate(velocidad * Time.deltaTime, 0, 0);
            anim.speed = 1;
            anim.SetInteger("dir", 2);
        }
        else if (dir == 3)
        {
            transform.Translate(-velocidad * Time.deltaTime, 0, 0);
            anim.speed = 1;
            anim.SetInteger("dir", 3);
        }
        else
        {
            // Speed 0 freezes the animation on its current frame.
            anim.speed = 0;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Espada")
        {
            // Each trigger entry by an "Espada" object removes one point. At 0 or below, the enemy
            // is replaced by efectodonal; otherwise it starts blinking.
            salud--;
            if(salud <= 0)
            {
                Instantiate(efectodonal, transform.position, transform.rotation);
                Destroy(this.gameObject);
            }
            else
            {
                ini = true;
            }
            // Setting des makes the sword destroy itself on its next Update. This still runs after
            // Destroy, because Unity destroys objects at the end of the frame.
            GameObject.FindGameObjectWithTag("Espada").GetComponent<espada>().des = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject.GetComponent<player>().iniframes == false)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<player>().saludActual--;
            col.gameObject.GetComponent<player>().iniframes = true;
        }
    }
}
