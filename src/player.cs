/*
 * Moves the player one unit per key press, launches a sword with Space, and shows health as heart
 * images. W and S raise and lower pasos, and D and A raise and lower lado. Creadordepiso reads
 * both to place new floor pieces. Enemies and traps lower saludActual and set iniframes. Update
 * then blinks the sprite for one second, and during that second the enemies deal no contact
 * damage. P and E lower and raise health directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class player : MonoBehaviour
{
    private Animator animacion;
    public float velocidad = 1f;
    /// <summary>
    /// actualizaSalud indexes hearts up to saludActual - 1. The array therefore needs at least as
    /// many entries as the highest health reached, which is saludMaxima or 5 through E.
    /// </summary>
    public Image[] hearts;
    public int saludMaxima;
    public int saludActual;
    public GameObject espada;
    public float poder;
    public bool sePuedeMover;
    public bool PuedeAtacar;
    public bool iniframes;
    private SpriteRenderer sr; //para que personalice el render del player
    private float initimer = 1f;
    public int pasos;
    public int lado;



    void Start()
    {
        animacion = GetComponent<Animator>();
        saludActual = saludMaxima;
        sePuedeMover = true;
        PuedeAtacar = true;
        iniframes = false;
        sr = GetComponent<SpriteRenderer>();
        pasos = 0;


    }
    void Update()
    {
        movimiento();
        if (Input.GetKeyDown(KeyCode.Space))
        {
            ataque();
        }
        // P stops at 0. E stops at 5 whatever saludMaxima is.
        if (Input.GetKeyDown(KeyCode.P) && saludActual!=0)
        {
            saludActual -= 1;
        }

        if (Input.GetKeyDown(KeyCode.E) && saludActual <5)
        {
            saludActual += 1;
        }

        actualizaSalud();
        // This works like the blinking in donal. After one second, iniframes clears and the sprite
        // is forced visible.
        if (iniframes)
        {
            initimer -= Time.deltaTime;
            int num = Random.Range(0, 100);
            if (num > 50)
            {
                sr.enabled = true;
            }
            if (num < 50)
            {
                sr.enabled = false;
            }
            if(initimer <=  0)
            {
                iniframes = false;
                initimer = 1f;
                sr.enabled = true;
            }
        }
    }

    private void actualizaSalud()
    {
        // All hearts are hidden, then the first saludActual are shown. For example, health 3 shows
        // hearts[0] to hearts[2].
        for (int i = 0; i<=hearts.Length-1; i++)
        {
            hearts[i].gameObject.SetActive(false);
        }

        for (int i = 0; i <= saludActual - 1; i++)
        {
            hearts[i].gameObject.SetActive(true);
        }
    }

    private void movimiento()
    {
        if (sePuedeMover == false)
        {
            return;
        }
        // GetKeyDown gives one step per press. Only the first pressed key in the order W, S, D, A
        // counts in a frame.
        if (Input.GetKeyDown(KeyCode.W)) 
        {
            pasos++;
            transform.Translate(0, 1, 0);  //el jugador avanza hacia arriba
            animacion.speed = 1;
            animacion.SetInteger("dir", 0);
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            pasos--;
            transform.Translate(0, -1, 0);  //el jugador avanza hacia abajo
            animacion.speed = 1;
            animacion.SetInteger("dir", 1);
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            lado++;
            transform.Translate(1, 0, 0);  //el jugador avanza hacia derecha
            animacion.speed = 1;
            animacion.SetInteger("dir", 2);
        }
        else if (Input.GetKeyDown(KeyCode.A))
        {
            lado--;
            transform.Translate(-1, 0, 0);  //el jugador avanza hacia izquierda
            animacion.speed = 1;
            animacion.SetInteger("dir", 3);
        }
        else
        {
            // With no key pressed, speed 0 holds the current frame and keeps "dir" as the last
            // facing.
            animacion.speed = 0;
        }

    }

    private void ataque()
    {
        if(PuedeAtacar == false)
        {
            return;
        }
        // Movement and attacks stay blocked until the sword's Update restores them. At exactly 1
        // health the sword is especial and the player keeps moving. The force is 1000 in both
        // cases.
        sePuedeMover = false;
        PuedeAtacar = false;
        GameObject espadaPrefab = Instantiate(this.espada, transform.position, transform.rotation);
       if(saludActual==1) 
       {
            espadaPrefab.GetComponent<espada>().especial = true;
            sePuedeMover = true;
            poder = 1000f;
       }
       else
        {
            poder = 1000f;
        }

        // The sword follows the last walk direction. For example, dir 2 rotates it -90 degrees and
        // pushes it right with force 1000.
        int dir = animacion.GetInteger("dir");
        animacion.SetInteger("dirataque", dir);
        if (dir == 0) 
        {
            // A zero rotation keeps the prefab's own upward orientation.
            espadaPrefab.transform.Rotate(0, 0, 0);
            espadaPrefab.GetComponent<Rigidbody2D>().AddForce(Vector2.up * poder); //ADDFORCE ACELERA EL OBJETO QUE TENGA RIGIDBODY2D
        }
        else if (dir == 1) 
        {
            espadaPrefab.transform.Rotate(0, 0, 180);
            espadaPrefab.GetComponent<Rigidbody2D>().AddForce(Vector2.up * -poder);
        }
        else if(dir ==2)
        {
            espadaPrefab.transform.Rotate(0, 0, -90);
            espadaPrefab.GetComponent<Rigidbody2D>().AddForce(Vector2.right * poder);
        }
        else if (dir == 3)
        {
            espadaPrefab.transform.Rotate(0, 0, 90);
            espadaPrefab.GetComponent<Rigidbody2D>().AddForce(Vector2.right * -poder);
        }
    }
}
