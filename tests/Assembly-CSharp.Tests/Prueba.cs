using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine stand-in's state is static: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the app does: the engine stand-in and the game's static state anew, a fresh
/// save folder, the example's Resources and scenes, and the log captured.
/// </summary>
public abstract class Prueba : IDisposable
{
    protected int escena = -1;
    readonly StringWriter log = new StringWriter();
    readonly TextWriter consola = Console.Out;

    // The game's static fields as the app starts, taken before any test runs.
    static readonly (FieldInfo campo, object valor)[] inicio = typeof(MenuScript).Assembly.GetTypes()
        .Where(t => t.Namespace == null && !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToArray();

    protected Prueba()
    {
        EngineHost.Reset();
        foreach (var (campo, valor) in inicio)
        {
            campo.SetValue(null, valor);
        }
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Escenas.Recursos();
        SceneManager.sceneLoaded += i => escena = i;
        SceneManager.sceneLoaded += Escenas.Llenar;
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(consola);
    }

    protected string Log { get { return log.ToString(); } }

    protected static T Buscar<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static NivelControl Guardado()
    {
        return JsonUtility.FromJson<NivelControl>(File.ReadAllText(Application.persistentDataPath + "/savedGamesFTW.ggg"));
    }

    /// <summary>
    /// From the splash scene to the menu, as the game starts.
    /// </summary>
    protected MenuScript AlMenu()
    {
        SceneManager.LoadScene(0);
        Escenas.EsperarA(() => escena == 1, "the menu");
        Escenas.Frames(2);
        return Buscar<MenuScript>();
    }

    /// <summary>
    /// Loads the menu scene again, as coming back from a level does.
    /// </summary>
    protected MenuScript Recargar()
    {
        SceneManager.LoadScene(1);
        Escenas.Frames(3);
        return Buscar<MenuScript>();
    }

    /// <summary>
    /// Gives the levels of a world these stars in the save, each level opened.
    /// </summary>
    protected static void Estrellas(int mundo, params int[] estrellas)
    {
        for (int l = 0; l < estrellas.Length; l++)
        {
            SaveLoad.nivelesGameControl.mundo[mundo].ActivarLevel(l);
            SaveLoad.nivelesGameControl.mundo[mundo].AsignarEstrellas(l, estrellas[l]);
        }
        SaveLoad.Save();
    }

    /// <summary>
    /// The level script of the prefab Niveles/w/mw_Nivel_l, made as the example's level if the
    /// Resources folder lacks it.
    /// </summary>
    protected static NivelSimple Prefab(int mundo, int nivel)
    {
        string ruta = "Niveles/" + mundo + "/m" + mundo + "_Nivel_" + nivel;
        if (Resources.Load<GameObject>(ruta) == null)
        {
            EngineHost.Build(() => Resources.Add(ruta, Escenas.Nivel("m" + mundo + "_Nivel_" + nivel).gameObject));
        }
        return Resources.Load<GameObject>(ruta).GetComponent<NivelSimple>();
    }

    /// <summary>
    /// From the menu into a level, past its intro, until the game is active.
    /// </summary>
    protected GameControl AlNivel(int mundo, int nivel)
    {
        MenuScript menu = AlMenu();
        StaticValues.mundoLvl = mundo;
        menu.ButtonLevel(nivel);
        Escenas.EsperarA(() => escena == 2 && GameControl.isGameActive, "the level");
        return Buscar<GameControl>();
    }

    /// <summary>
    /// The game scene's own parts without a level: the camera, GameControl, the line drawer and the
    /// music, with whatever the test adds.
    /// </summary>
    protected GameControl Partida(Action<Transform> construir)
    {
        GameControl control = null;
        EngineHost.Build(() =>
        {
            Camera camara = Escenas.Comp<Camera>("Main Camera");
            camara.tag = "MainCamera";
            Transform canvas = Escenas.Obj("Canvas").transform;
            control = Escenas.Control(canvas);
            Escenas.Linea(control);
            Escenas.Rellenar(Escenas.Comp<MusicManager>("MusicManager"));
            construir(canvas);
        });
        return control;
    }
}
