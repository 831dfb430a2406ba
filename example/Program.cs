// The start: does the host's part. Builds the one scene in code, runs a frame for each line of keys
// read from standard input, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// Juego.Crear must run first: the Scene constructor makes the new scene the static current one,
// which Instantiate, Destroy and tag searches use, and resets Time.time to 0. Each input line then
// goes to Juego.Linea, which runs one or more frames, and Juego.Pantalla turns the scene's state
// into rows: the clock and the active hearts, then each scene object's position, sprite, turn,
// visibility and paused animation. Objects built with a null scene stay out of frames and serve as
// prefabs or references for scripts.
var escena = Juego.Crear();
for (string linea; (linea = Console.ReadLine()) != null;)
{
    Juego.Linea(escena, linea);
    Console.Write(Juego.Pantalla(escena));
}

public static class Juego
{
    /// <summary>An object named after its blank placeholder sprite; in the scene unless it is a prefab.</summary>
    static GameObject Objeto(Scene escena, string nombre, float x = 0, float y = 0, string tag = "Untagged", bool? trigger = null)
    {
        var o = new GameObject(nombre) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        o.AddComponent<SpriteRenderer>().sprite = Sprite(nombre);
        // Without a trigger argument the object gets no collider, so the frame's contact check
        // never sees it; true makes a trigger collider, false a solid one that receives collision
        // messages.
        if (trigger != null)
            o.AddComponent<Collider2D>().isTrigger = trigger.Value;
        // With a null scene the object is left out of every frame, as a prefab or a reference.
        escena?.objects.Add(o);
        return o;
    }

    static Sprite Sprite(string nombre) => new Sprite { name = nombre };

    public static Scene Crear()
    {
        var escena = new Scene();

        var particula = Objeto(null, "particulaespada");
        particula.AddComponent<particulaespada>();
        // The sword prefab carries a Rigidbody2D, so each copy of it is moved by its velocity
        // during frames.
        var prefabEspada = Objeto(null, "espada", tag: "Espada", trigger: true);
        prefabEspada.AddComponent<Rigidbody2D>();
        prefabEspada.AddComponent<espada>().particulaespada = particula;

        var jugador = Objeto(escena, "player", tag: "Player", trigger: false);
        jugador.AddComponent<Animator>();
        var p = jugador.AddComponent<player>();
        // Five heart images against a maximum health of three; Pantalla counts the hearts whose
        // objects are active.
        p.hearts = Enumerable.Range(1, 5).Select(i => new GameObject("corazon" + i).AddComponent<Image>()).ToArray();
        p.saludMaxima = 3;
        p.espada = prefabEspada;

        var creador = Objeto(escena, "Creadordepiso", 0, 4).AddComponent<Creadordepiso>();
        creador.player = jugador;
        creador.pisos = new[] { Objeto(null, "piso1"), Objeto(null, "piso2"), Objeto(null, "piso3") };
        creador.num = 3;

        var e = Objeto(escena, "enemigo", 4, 0, trigger: false).AddComponent<enemigo>();
        e.salud = 2;
        e.velocidad = 1;
        (e.mirararriba, e.mirarabajo, e.mirarizquierda, e.mirarderecha) =
            (Sprite("mirararriba"), Sprite("mirarabajo"), Sprite("mirarizquierda"), Sprite("mirarderecha"));
        Objeto(escena, "pared", 4, 2, "pared", false);

        var jefe = Objeto(escena, "donal", -4, 2, "donal", false);
        jefe.AddComponent<Animator>();
        var d = jefe.AddComponent<donal>();
        d.salud = 3;
        d.velocidad = 1;
        d.efectodonal = Objeto(null, "efectodonal");
        var barra = Objeto(escena, "vida", -4, 5).AddComponent<vida>();
        (barra.vida3, barra.vida2, barra.vida1) = (Sprite("vida3"), Sprite("vida2"), Sprite("vida1"));

        var t = Objeto(escena, "trampa", 0, -2, trigger: true).AddComponent<trampa>();
        (t.trampa1, t.trampa2, t.tiempo) = (Sprite("trampa1"), Sprite("trampa2"), 1);
        t.GetComponent<SpriteRenderer>().sprite = t.trampa1;
        Objeto(escena, "moneda", -2, -2, trigger: true).AddComponent<moneda>();
        return escena;
    }

    /// <summary>One line of input: the keys of one frame, or a number N of frames with no key.</summary>
    public static void Linea(Scene escena, string linea)
    {
        var partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A lone whole number such as "45" runs that many keyless frames, and "0" or a negative
        // number runs none; a blank line splits into no parts and falls through to one frame with
        // no keys.
        if (partes.Length == 1 && int.TryParse(partes[0], out int n))
        {
            for (int i = 0; i < n; i++)
                escena.Frame();
            return;
        }
        var teclas = new List<KeyCode>();
        // The letter test keeps numbers out of Enum.TryParse, which would accept a numeric string
        // as a KeyCode; ignoring case lets "space" match Space. A bad key is reported, and the
        // frame still runs with the rest.
        foreach (var k in partes)
            if (char.IsLetter(k[0]) && Enum.TryParse(k, true, out KeyCode tecla))
                teclas.Add(tecla);
            else
                Console.Error.WriteLine($"unknown key: {k}");
        escena.Frame(teclas.ToArray());
    }

    public static string Pantalla(Scene escena)
    {
        var p = escena.objects.First(o => o.tag == "Player").GetComponent<player>();
        var texto = new StringBuilder();
        texto.AppendLine(Invariante($"t={Time.time:0.00}s hearts={p.hearts.Count(h => h.gameObject.activeSelf)}"));
        foreach (var o in escena.objects)
        {
            var (pos, giro, r) = (o.transform.position, o.transform.rotation.eulerAngles.z, o.GetComponent<SpriteRenderer>());
            // "0.##" prints 0.2 as 0.2 and 1 as 1; an object with no sprite shows an empty name.
            texto.Append(Invariante($"  {o.name} ({pos.x:0.##}, {pos.y:0.##}) {r.sprite?.name}"));
            if (giro != 0)
                texto.Append(Invariante($" turned {giro}"));
            if (!r.enabled)
                texto.Append(" hidden");
            if (o.GetComponent<Animator>() is { speed: 0 })
                texto.Append(" paused");
            texto.AppendLine();
        }
        return texto.ToString();
    }

    /// <summary>
    /// Invariant culture keeps the decimal point a dot on every machine, so the clock reads t=0.02s
    /// after one frame.
    /// </summary>
    static string Invariante(FormattableString s) => s.ToString(CultureInfo.InvariantCulture);
}
