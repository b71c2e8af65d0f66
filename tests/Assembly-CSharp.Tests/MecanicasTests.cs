using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 10: the level mechanics, driven by the level events and the host's collisions.
/// </summary>
public class MecanicasTests : Prueba
{
    [Theory]
    [InlineData(typeof(Nivel_Mover_1_Objeto), "mover")]
    [InlineData(typeof(Nivel_Mover_2_Horientaciones), "mover_new")]
    [InlineData(typeof(Nivel_Mover_2_Objetos), "moverAB")]
    [InlineData(typeof(Nivel_Mover_2_Objetos_Hoyo), "mover")]
    [InlineData(typeof(Nivel_Mundo_1_Tuto), "mover")]
    [InlineData(typeof(Mundo3_NivelMover_2_Objetos_Script), "mover")]
    public void BloqueVaYVieneYSeDetieneAlAcabar(Type tipo, string bloque)
    {
        LevelScript nivel = null;
        Partida(canvas =>
        {
            nivel = (LevelScript)Escenas.Obj("Nivel").AddComponent(tipo);
            foreach (FieldInfo f in tipo.GetFields().Where(f => f.FieldType == typeof(GameObject)))
            {
                GameObject go = Escenas.Obj(f.Name, nivel.transform);
                go.transform.position = new Vector3(f.Name.StartsWith("puntoB") ? 4f : 0f, 0f, 0f);
                f.SetValue(nivel, go);
            }
            foreach (FieldInfo f in tipo.GetFields().Where(f => f.Name.StartsWith("duracion")))
            {
                f.SetValue(nivel, 1f);
            }
        });
        GameObject mover = (GameObject)tipo.GetField(bloque).GetValue(nivel);
        EngineHost.RunFrame(0.25f);
        EventManagerLevels.InitMove();

        // Frames of 0.25 s bring t to exactly 1 at the end of each leg.
        var xs = new System.Collections.Generic.List<float>();
        Assert.True(Task.Run(() =>
        {
            for (int i = 0; i < 14; i++)
            {
                EngineHost.RunFrame(0.25f);
                xs.Add(mover.transform.position.x);
            }
        }).Wait(TimeSpan.FromSeconds(20)), "the routine hangs");
        Assert.True(xs.LastIndexOf(0f) > xs.IndexOf(4f) && xs.IndexOf(4f) >= 0, string.Join(" ", xs));

        EventManagerLevels.DetenerMapa();
        float x = mover.transform.position.x;
        Escenas.Frames(4, 0.25f);
        Assert.Equal(x, mover.transform.position.x);
    }

    [Fact]
    public void BolaRojaEnElAguaDisparaElTriggerYEnElHoyoPierde()
    {
        HoyoScript_BallRoja agua = null;
        HoyoScript hoyo = null;
        GameObject roja = null;
        Partida(canvas =>
        {
            agua = Escenas.Comp<HoyoScript_BallRoja>("Agua");
            agua.gameObject.AddComponent<SpriteRenderer>();
            hoyo = Escenas.Comp<HoyoScript>("Hoyo");
            hoyo.gameObject.AddComponent<SpriteRenderer>();
            roja = Escenas.Obj("Roja");
            roja.tag = "ball_roja";
            roja.AddComponent<CircleCollider2D>();
        });
        int disparos = 0;
        EventManagerLevels.onActivarTrigger += () => disparos++;
        EngineHost.RunFrame(0.1f);

        hoyo.gameObject.SendMessage("OnTriggerEnter2D", roja.GetComponent<CircleCollider2D>());
        Assert.Equal(-1, GameControl.gameState);

        GameControl.gameState = 0;
        agua.gameObject.SendMessage("OnTriggerEnter2D", roja.GetComponent<CircleCollider2D>());
        EngineHost.RunFrame(0.1f);
        Assert.Equal(1, disparos);
        Assert.True(roja == null);
        Assert.True(agua == null);
        Assert.Equal(0, GameControl.gameState);
    }
}
