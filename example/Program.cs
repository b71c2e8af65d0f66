/*
 * Plays one whole round headlessly. It resets the engine host, fills Resources, loads the splash
 * and waits for the menu, then picks world 0 level 0. In the level it taps, draws a line and sends
 * the collision and trigger messages itself, waits for the end panel, and reads the save file. It
 * then goes back to the menu to print the stars, the unlocked level and the coins. Every wait goes
 * through Escenas.EsperarA, so a step that never happens throws instead of hanging.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays one round as a person would, doing the host's part (scenes, frames, mouse and
/// the physics reports), and prints what it sees.
/// </summary>
public static class Program
{
    /// <summary>
    /// Stays -1 until the first scene load reports its index.
    /// </summary>
    static int escena = -1;

    public static void Main()
    {
        EngineHost.Reset();
        Escenas.Recursos();
        // This handler is added before Llenar, so the index is recorded and printed before the
        // scene's objects are built.
        SceneManager.sceneLoaded += i => { escena = i; Console.WriteLine("== Scene " + i); };
        SceneManager.sceneLoaded += Escenas.Llenar;
        SceneManager.LoadScene(0);
        // Scene 0 leads on to scene 1 by itself; nothing here loads the menu.
        Escenas.EsperarA(() => escena == 1, "the menu");
        Escenas.Frames(2);
        MenuScript menu = UnityEngine.Object.FindObjectOfType<MenuScript>();
        Console.WriteLine("Menu: " + menu.scriptIdioma.txt5.text + " / " + menu.scriptIdioma.txt6.text + " / " + menu.scriptIdioma.txt7.text + ", coins " + menu.txtCoins.text);

        menu.ButtonPlay();
        Escenas.Frames(3);
        Console.WriteLine("Worlds: " + string.Join(", ", menu.bt_Script_NivelesMundo.Select(b => b.txtTotal.text + (b.bt.interactable ? "" : " (locked)"))));
        menu.Button_ElegirMundo(0);
        Console.WriteLine(menu.txtMundoLevel.text);
        menu.ButtonLevel(0);
        Escenas.EsperarA(() => escena == 2 && GameControl.isGameActive, "the level");
        GameObject nivel = GameObject.Find("m0_Nivel_0");
        Console.WriteLine("Level loaded: " + nivel.name + ", world " + StaticValues.mundoLvl + " level " + StaticValues.lvlGame);

        GameObject ball = GameObject.FindGameObjectsWithTag("ball").First();
        Rigidbody2D rb = ball.GetComponent<Rigidbody2D>();
        // The press and the release are at the same point, a tap on the ball with no drag.
        Escenas.Pulsar(ball.transform.position, ball.transform.position);
        Console.WriteLine("Tap: the ball moves at " + rb.velocity);
        Escenas.Frames(10);

        Vector3 bajo = ball.transform.position + new Vector3(0f, -1.5f, 0f);
        // The drag runs from 1.5 units left and 0.5 below to 1.5 right and 0.5 above, 1.5 units
        // under the ball. A segment along it is √(3² + 1²) ≈ 3.16 long at atan(1/3) ≈ 18.4
        // degrees.
        Escenas.Pulsar(bajo + new Vector3(-1.5f, -0.5f, 0f), bajo + new Vector3(1.5f, 0.5f, 0f));
        GameObject linea = GameObject.Find("Collider");
        BoxCollider2D col = linea.GetComponent<BoxCollider2D>();
        Console.WriteLine("Line collider: length " + col.size.x.ToString("0.00") + ", angle " + linea.transform.eulerAngles.z.ToString("0.0"));

        // The physics host's part: the ball hits the line, then falls into the hole.
        ball.SendMessage("OnCollisionEnter2D", new Collision2D(linea, rb.velocity * -1f, new Vector2(0f, 1f)));
        Console.WriteLine("Bounce: the ball moves at " + rb.velocity + ", speed " + rb.velocity.magnitude.ToString("0.00"));
        GameObject.Find("Hoyo").SendMessage("OnTriggerEnter2D", ball.GetComponent<CircleCollider2D>());

        GameControl control = UnityEngine.Object.FindObjectOfType<GameControl>();
        // The round counts as over only when the end panel is active and time is frozen.
        Escenas.EsperarA(() => control.panelFin.activeSelf && Time.timeScale == 0f, "the end panel");
        Console.WriteLine("Result: " + control.txtTitulo.text + ", stars " + control.txtStrellas.text + ", lines " + control.txtFinalLineas.text
            + ", time " + control.txtFinalTime.text + ", coins " + StaticValues.coins);
        string save = File.ReadAllText(Application.persistentDataPath + "/savedGamesFTW.ggg");
        Console.WriteLine("Saved stars of world 0: " + string.Join(" ", SaveLoad.nivelesGameControl.mundo[0].estrellas) + " (" + save.Length + " bytes)");

        UnityEngine.Object.FindObjectOfType<CanvasGameScript>().ButtonMENU();
        Escenas.EsperarA(() => escena == 1, "the menu again");
        Escenas.Frames(3);
        menu = UnityEngine.Object.FindObjectOfType<MenuScript>();
        ControlButton nivel0 = menu.bt_mundo_0[0];
        Console.WriteLine("Menu shown again: " + menu.txtMundoLevel.text + ", level 0 stars " + nivel0.img_Star.Count(i => i.sprite == menu.img_StarBuena)
            + ", level 1 " + (menu.bt_mundo_0[1].bt.interactable ? "open" : "locked") + ", coins " + menu.txtCoins.text);
    }
}
