/*
 * Drives the example's scene through Juego.Linea as typed input would, one string per line, and
 * checks positions, sprites, heart counts and which objects remain. At 0.02 s a frame, frame
 * counts stand for time: 50 frames make one second. Contacts are found at the start of a frame,
 * before Update moves anyone, so many tests add a blank line after a step for the contact it makes
 * to be reported.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Plays the example's scene with the keys a player types. The scene is the engine's one static
// scene, so all tests stay in this one class, which xunit runs one at a time.
public class JobTests
{
    /// <summary>
    /// xunit makes a new instance for each test, so each one gets a fresh scene with its clock
    /// reset to 0.
    /// </summary>
    readonly Scene escena = Juego.Crear();

    public JobTests()
    {
        // The enemy and the boss stand still unless a test lets them walk.
        O("enemigo").GetComponent<enemigo>().velocidad = 0;
        O("donal").GetComponent<donal>().velocidad = 0;
    }

    /// <summary>
    /// Gives null once an object has been destroyed, since the frame removes it from the list at
    /// its end.
    /// </summary>
    GameObject O(string nombre) => escena.objects.FirstOrDefault(o => o.name == nombre);
    player Jugador => O("player").GetComponent<player>();
    string Pantalla => Juego.Pantalla(escena);
    /// <summary>
    /// Copies made by Instantiate keep the prefab's name, so floor pieces are found by the piso
    /// prefix.
    /// </summary>
    IEnumerable<GameObject> Pisos => escena.objects.Where(o => o.name.StartsWith("piso"));

    void Teclas(params string[] lineas)
    {
        foreach (var l in lineas)
            Juego.Linea(escena, l);
    }

    static void Lugar(GameObject o, float x, float y) => o.transform.position = new Vector3(x, y, 0);
    static (float, float) Pos(GameObject o) => (o.transform.position.x, o.transform.position.y);

    [Fact]
    public void walk_steps_one_unit_per_press_and_pauses_the_animation()
    {
        // From (0,0): up, up, right, down, right, left ends at (1,1).
        Teclas("w", "w", "d", "s", "d", "a");
        Assert.Equal((1f, 1f), Pos(O("player")));
        Assert.Equal((1, 1), (Jugador.pasos, Jugador.lado));
        Assert.Equal(1, O("player").GetComponent<Animator>().speed);
        Teclas("");
        Assert.Equal((1f, 1f), Pos(O("player")));
        // Row 1 is the player, the first object added to the scene; the blank line runs a frame
        // with no keys.
        Assert.EndsWith("paused", Pantalla.Split('\n')[1]);
    }

    [Fact]
    public void sword_flies_the_last_way_walked_and_locks_the_player_until_it_goes()
    {
        Lugar(O("enemigo"), 10, 10);
        Teclas("a", "space");
        var espada = O("espada");
        Assert.Equal(90, espada.transform.rotation.eulerAngles.z);
        Teclas("w space", "3");
        Assert.Equal((-1f, 0f), Pos(O("player")));
        Assert.Single(escena.objects, o => o.name == "espada");
        Teclas("");
        Assert.Null(O("espada"));
        Assert.Equal(-3, espada.transform.position.x, 0.01);
        Teclas("w");
        Assert.Equal((-1f, 1f), Pos(O("player")));
    }

    [Fact]
    public void special_sword_at_one_heart_lets_the_player_move_and_leaves_particles()
    {
        Lugar(O("enemigo"), 10, 10);
        Teclas("p", "p", "space", "a", "12");
        Assert.Equal((-1f, 0f), Pos(O("player")));
        Assert.NotNull(O("espada"));
        Teclas("3");
        Assert.Null(O("espada"));
        Assert.Equal(6.4, O("particulaespada").transform.position.y, 0.01);
        Teclas("10");
        Assert.NotNull(O("particulaespada"));
        Teclas("");
        Assert.Null(O("particulaespada"));
    }

    [Fact]
    public void hearts_follow_health_between_zero_and_five()
    {
        Teclas("p");
        // One frame is 0.02 s, and one p takes health from 3 to 2; four e go past five but show
        // five, and more p than hearts stop at zero.
        Assert.StartsWith("t=0.02s hearts=2", Pantalla);
        Teclas("e", "e", "e", "e");
        Assert.Contains("hearts=5", Pantalla);
        Teclas("p", "p", "p", "p", "p");
        Assert.Contains("hearts=0", Pantalla);
        Teclas("p", "e");
        Assert.Contains("hearts=1", Pantalla);
    }

    [Fact]
    public void blink_after_damage_keeps_enemy_and_boss_from_hurting_for_a_second()
    {
        Lugar(O("enemigo"), 1, 0);
        Lugar(O("donal"), -1, 0);
        // The player touches the enemy at (1,0), then the boss at (-1,0), then the enemy again,
        // yet only one heart is expected to go.
        Teclas("d", "a", "a", "d", "d", "");
        Assert.Contains("hearts=2", Pantalla);
        Assert.True(Jugador.iniframes);
        Teclas("45");
        // At 0.02 s a frame, 45 frames are 0.9 s, inside the blink; the one frame after them is
        // expected to end it.
        Assert.True(Jugador.iniframes);
        Teclas("1");
        Assert.False(Jugador.iniframes);
        Assert.True(O("player").GetComponent<SpriteRenderer>().enabled);
        // Stepping off and back on is needed because an enter message is sent only for a pair that
        // was not touching on the frame before.
        Teclas("a", "d", "");
        Assert.Contains("hearts=1", Pantalla);
    }

    [Fact]
    public void floor_piece_comes_at_num_steps_up_then_every_step()
    {
        Teclas("w", "w", "");
        Assert.Empty(Pisos);
        Teclas("w", "");
        Assert.Equal((0f, 4f), Pos(Pisos.Single()));
        Teclas("s", "w", "");
        Assert.Single(Pisos);
        Teclas("w", "");
        Assert.Equal(2, Pisos.Count());
    }

    [Theory]
    [InlineData("d", -1f)]
    [InlineData("a", 1f)]
    [InlineData("d d", 0f)]
    public void floor_piece_shifts_against_lado_only_at_one_step_aside(string lado, float x)
    {
        // One key per line, so "d d" is two frames rather than two keys pressed in one.
        foreach (var tecla in lado.Split(' '))
            Teclas(tecla);
        Teclas("w", "w", "w", "");
        Assert.Equal(x, Pisos.Single().transform.position.x);
    }

    [Fact]
    public void enemy_walks_facing_its_way_and_loses_health_to_the_sword()
    {
        var enemigo = O("enemigo");
        enemigo.GetComponent<enemigo>().velocidad = 1;
        Teclas("10");
        // Ten frames of 0.02 s at speed 1 move the enemy 0.2 up; row 3 of the screen is the enemy,
        // after the player and Creadordepiso.
        Assert.Equal(0.2, enemigo.transform.position.y, 0.01);
        Assert.EndsWith("mirararriba", Pantalla.Split('\n')[3]);
        enemigo.GetComponent<enemigo>().velocidad = 0;
        Lugar(enemigo, 2, 0);
        Teclas("a", "d", "space", "3");
        Assert.Null(O("espada"));
        Assert.Equal(1, enemigo.GetComponent<enemigo>().salud);
        Teclas("space", "10");
        Assert.Null(O("enemigo"));
    }

    [Fact]
    public void enemy_contact_costs_a_heart()
    {
        Lugar(O("enemigo"), 1, 0);
        Teclas("d", "");
        Assert.Contains("hearts=2", Pantalla);
    }

    [Fact]
    public void boss_blinks_after_a_sword_hit_and_leaves_its_effect_at_zero()
    {
        var jefe = O("donal");
        Lugar(jefe, 0, 2);
        Teclas("space", "3");
        Assert.Equal(2, jefe.GetComponent<donal>().salud);
        Assert.Null(O("espada"));
        Assert.Contains(false, Enumerable.Range(0, 20).Select(_ => { Teclas(""); return jefe.GetComponent<SpriteRenderer>().enabled; }).ToList());
        Teclas("40");
        Assert.True(jefe.GetComponent<SpriteRenderer>().enabled);
        // Two more hits take health from 2 to 0, and the effect is expected where the boss stood.
        Teclas("space", "10", "space", "10");
        Assert.Null(O("donal"));
        Assert.Equal((0f, 2f), Pos(O("efectodonal")));
    }

    [Fact]
    public void boss_contact_costs_a_heart()
    {
        Lugar(O("donal"), -1, 0);
        Teclas("a", "");
        Assert.Contains("hearts=2", Pantalla);
    }

    [Fact]
    public void health_bar_shows_the_boss_health()
    {
        var d = O("donal").GetComponent<donal>();
        foreach (var salud in new[] { 3, 2, 1 })
        {
            d.salud = salud;
            Teclas("");
            Assert.Equal("vida" + salud, O("vida").GetComponent<SpriteRenderer>().sprite.name);
        }
        // Scene.Call writes a script's exceptions to Console.Error, so capturing it during these
        // frames shows whether any Update or message threw once the boss was gone.
        var (consola, errores) = (System.Console.Error, new System.IO.StringWriter());
        System.Console.SetError(errores);
        Lugar(O("donal"), 0, 2);
        Teclas("space", "10", "");
        System.Console.SetError(consola);
        Assert.Null(O("donal"));
        Assert.Equal("vida1", O("vida").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Empty(errores.ToString());
    }

    [Fact]
    public void armed_trap_hurts_a_player_on_it_once_per_armed_phase()
    {
        // Two steps down put the player on the trap at (0,-2); 47 frames so far are 0.94 s, short
        // of its tiempo of 1, and six more make 1.06 s, by when the test expects the armed sprite.
        Teclas("s", "s", "45");
        Assert.Equal("trampa1", O("trampa").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("hearts=3", Pantalla);
        Teclas("6");
        Assert.Equal("trampa2", O("trampa").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("hearts=2", Pantalla);
        Assert.True(Jugador.iniframes);
        Teclas("45");
        Assert.Contains("hearts=2", Pantalla);
        Teclas("100");
        Assert.Contains("hearts=1", Pantalla);
    }

    [Fact]
    public void trap_ignores_a_blinking_player_who_steps_on_it()
    {
        // This first frame runs every script's Start before the blink flag is set by hand.
        Teclas("");
        Jugador.iniframes = true;
        Teclas("s", "s", "100");
        Assert.Contains("hearts=3", Pantalla);
        Teclas("w", "s", "100");
        Assert.Contains("hearts=2", Pantalla);
        Teclas("w", "100");
        Assert.Contains("hearts=2", Pantalla);
    }

    [Fact]
    public void coin_goes_when_the_player_touches_it()
    {
        // At (-2,-1) the coin at (-2,-2) is a full unit away, and the contact check needs less
        // than one, so the coin stays until the next step down.
        Teclas("a", "a", "s", "");
        Assert.NotNull(O("moneda"));
        Teclas("s", "");
        Assert.Null(O("moneda"));
    }
}
