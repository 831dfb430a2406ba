/*
 * Drives the sword spawned by player.ataque until it expires or an enemy sets des. A normal sword
 * lives 0.1 seconds and an especial one 0.3 seconds. On removal it gives the player back the
 * ability to attack and, for a normal sword, to move. An especial sword also leaves a
 * particulaespada effect.
 */
using UnityEngine;

public class espada : MonoBehaviour
{
    public bool especial;
    public GameObject particulaespada;
    public bool des;
    private float timer = 0.1f;
    private float especialtimer = 0.3f;
    // Start is called before the first frame update
    void Start()
    {
        des = false ;
    }

    // Update is called once per frame
    void Update()
    {
        // For the first 0.1 seconds, the player's "dirataque" parameter is forced to 5 on every
        // frame.
        timer -= Time.deltaTime;
        if (timer>=0)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetInteger("dirataque", 5);
        }

        if (especial==false)
        {
           if(timer <=0 || des)
            {
                // ataque froze movement only for a normal sword, so only this branch has to
                // restore it.
                GameObject.FindGameObjectWithTag("Player").GetComponent<player>().sePuedeMover = true;
                GameObject.FindGameObjectWithTag("Player").GetComponent<player>().PuedeAtacar = true;
                Destroy(this.gameObject);
            }
        }
        else
        {
            especialtimer -= Time.deltaTime;
            if (especialtimer <= 0 || des)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<player>().PuedeAtacar = true;
                Instantiate(this.particulaespada, transform.position, transform.rotation);
                Destroy(this.gameObject);
            }
        }
    }
}
