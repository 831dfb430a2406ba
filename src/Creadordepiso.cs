using UnityEngine;

/// <summary>
/// Spawns a random floor piece at this object's position each time the player's step count reaches
/// num, then resets the count so the next piece comes after one more step.
/// </summary>
public class Creadordepiso : MonoBehaviour
{
    public GameObject player; //para ver en que direccion camina el player horizontal el otro desarrollar, si camina a la izquierda genrar al a quierda, deerha deracha.
    public GameObject[] pisos;
    public int num;
    private int numero;
    private bool mover;
    // Start is called before the first frame update
    void Start()
    {
        int a = player.GetComponent<player>().lado; // 1 derecha, - izquierda
    }

    // Update is called once per frame
    void Update()
    {
        if (player.GetComponent<player>().pasos == num)
        {
            int numero = Random.Range(0, 3);
            // Random.Range with ints excludes the upper bound, so only pisos[0..2] are ever
            // chosen; pisos needs at least three entries.
            GameObject suelo = Instantiate(this.pisos[numero], transform.position, transform.rotation);
            player.GetComponent<player>().pasos = 0;
            num = 1;
            // Any lado other than exactly 1 or -1 leaves the piece unshifted.
            if (player.GetComponent<player>().lado == 1)
            {
                suelo.transform.Translate(-1, 0, 0);
            }
            else if(player.GetComponent<player>().lado == -1)
            {
                suelo.transform.Translate(1, 0, 0);
            }

        }
    }
}
