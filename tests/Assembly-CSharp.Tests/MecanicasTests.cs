/*
 * Builds small level scenes through Partida, each with one or a few mechanic scripts on named
 * objects, then drives them with the level events InitMove and DetenerMapa and with collision and
 * trigger messages sent by SendMessage. Assertions read positions, velocities, body types, active
 * flags, destroyed objects and GameControl.gameState, which becomes -1 when the red ball enters
 * the hole or a bomb hits the ball.
 */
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
    /// <summary>
    /// Each row gives a level script and the name of its GameObject field that moves; the test
    /// fills every public GameObject field of that script by reflection.
    /// </summary>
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
                // Fields whose names start with puntoB go to x = 4 and all others to x = 0, so the
                // moving block travels between 0 and 4.
                go.transform.position = new Vector3(f.Name.StartsWith("puntoB") ? 4f : 0f, 0f, 0f);
                f.SetValue(nivel, go);
            }
            // Every duracion field is 1 s, so at 0.25 s per frame each leg takes four frames.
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
        // The frames run on a worker with a 20-second limit, so a routine that never returns fails
        // the test instead of blocking it.
        Assert.True(Task.Run(() =>
        {
            for (int i = 0; i < 14; i++)
            {
                EngineHost.RunFrame(0.25f);
                xs.Add(mover.transform.position.x);
            }
        }).Wait(TimeSpan.FromSeconds(20)), "the routine hangs");
        // Passes only when x reached 4 and a later sample is back at 0, one trip out and back; the
        // samples are printed on failure.
        Assert.True(xs.LastIndexOf(0f) > xs.IndexOf(4f) && xs.IndexOf(4f) >= 0, string.Join(" ", xs));

        // After DetenerMapa the block must keep its position over four more frames.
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

        // The red ball in the hole sets gameState to -1; the state is then reset so the water case
        // starts from 0.
        hoyo.gameObject.SendMessage("OnTriggerEnter2D", roja.GetComponent<CircleCollider2D>());
        Assert.Equal(-1, GameControl.gameState);

        GameControl.gameState = 0;
        // In the water the red ball raises onActivarTrigger exactly once, and a frame later the
        // ball and the water are both destroyed, comparing equal to null as Unity objects do,
        // while gameState stays 0.
        agua.gameObject.SendMessage("OnTriggerEnter2D", roja.GetComponent<CircleCollider2D>());
        EngineHost.RunFrame(0.1f);
        Assert.Equal(1, disparos);
        Assert.True(roja == null);
        Assert.True(agua == null);
        Assert.Equal(0, GameControl.gameState);
    }

    /// <summary>
    /// Builds the player ball used as the other object in the collision messages below: tag ball
    /// and a circle collider.
    /// </summary>
    static GameObject Bola()
    {
        GameObject ball = Escenas.Obj("Ball");
        ball.tag = "ball";
        ball.AddComponent<CircleCollider2D>();
        return ball;
    }

    [Fact]
    public void TriggerGolpeadoRevelaLaMeta()
    {
        Mundo3_Nivel_tuto_Script nivel = null;
        Mundo3_NivelX_Script conRetraso = null;
        Muno3_TriggerScript directo = null, animado = null;
        GameObject ball = null;
        Partida(canvas =>
        {
            nivel = Escenas.Comp<Mundo3_Nivel_tuto_Script>("Nivel");
            nivel.aparicionTrigger = Escenas.Obj("Meta", nivel.transform);
            nivel.aparicionTrigger_1 = Escenas.Obj("Meta1", nivel.transform);
            conRetraso = Escenas.Comp<Mundo3_NivelX_Script>("NivelX");
            conRetraso.aparicionTrigger = Escenas.Obj("MetaX", conRetraso.transform);
            conRetraso.hayRetraso = true;
            conRetraso.timerRetraso = 1f;
            directo = Escenas.Comp<Muno3_TriggerScript>("Trigger");
            animado = Escenas.Comp<Muno3_TriggerScript>("TriggerAnimado");
            animado.hayAnim = true;
            animado.gameObject.AddComponent<SpriteRenderer>();
            AnimTrigger anim = animado.gameObject.AddComponent<AnimTrigger>();
            anim.triggerSP = Escenas.Sprites(4);
            anim.die = Escenas.Comp<ParticleSystem>("Chispas");
            ball = Bola();
        });
        EngineHost.RunFrame(0.1f);
        Assert.False(nivel.aparicionTrigger.activeSelf || nivel.aparicionTrigger_1.activeSelf || conRetraso.aparicionTrigger.activeSelf);

        // A hit on the plain trigger shows the tutorial's first goal only; the delayed level's
        // goal, with timerRetraso 1, stays hidden until eleven frames later.
        directo.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ball, Vector2.zero));
        Assert.True(nivel.aparicionTrigger.activeSelf && !nivel.aparicionTrigger_1.activeSelf);
        Assert.False(conRetraso.aparicionTrigger.activeSelf);
        Escenas.Frames(11);
        Assert.True(conRetraso.aparicionTrigger.activeSelf);

        // The animated trigger, hit twice, shows the second goal only six frames later and is then
        // destroyed.
        animado.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ball, Vector2.zero));
        animado.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ball, Vector2.zero));
        Assert.False(nivel.aparicionTrigger_1.activeSelf);
        Escenas.Frames(6);
        Assert.True(nivel.aparicionTrigger_1.activeSelf);
        Assert.True(animado == null);
    }

    [Fact]
    public void TeleportLlevaAlDestinoLoQueEntraSalvoLineas()
    {
        Mundo3_TeleportScript teleport = null;
        GameObject ball = null, linea = null;
        Partida(canvas =>
        {
            Resources.Add("Enemigos/teleport", new Sprite());
            teleport = Escenas.Comp<Mundo3_TeleportScript>("Teleport");
            teleport.gameObject.AddComponent<SpriteRenderer>();
            teleport.gameObject.AddComponent<CircleCollider2D>();
            teleport.destino = Escenas.Obj("Destino").transform;
            teleport.destino.position = new Vector3(3f, 4f, 0f);
            ball = Bola();
            linea = Escenas.Obj("Linea");
            linea.tag = "linea";
            linea.AddComponent<BoxCollider2D>();
        });
        EngineHost.RunFrame(0.1f);
        teleport.gameObject.SendMessage("OnTriggerEnter2D", ball.GetComponent<CircleCollider2D>());
        teleport.gameObject.SendMessage("OnTriggerEnter2D", linea.GetComponent<BoxCollider2D>());
        // The ball jumps to the destination at (3, 4, 0); the object tagged linea stays at the
        // origin.
        Assert.Equal(new Vector3(3f, 4f, 0f), ball.transform.position);
        Assert.Equal(Vector3.zero, linea.transform.position);
    }

    [Fact]
    public void BombasSeLanzanRebotanAVelocidadYSeQuitanAlAcabar()
    {
        TriggerMoveBall_Bomb bomba = null;
        TriggerMoveBall_Bomb_Tuto tuto = null;
        TriggerMoverBall_vB bloque = null;
        GameObject ball = null, pared = null;
        Partida(canvas =>
        {
            bomba = Escenas.Comp<TriggerMoveBall_Bomb>("Bomba");
            bomba.isDerecha = true;
            tuto = Escenas.Comp<TriggerMoveBall_Bomb_Tuto>("BombaTuto");
            tuto.isVertical = true;
            foreach (GameObject go in new[] { bomba.gameObject, tuto.gameObject })
            {
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<CircleCollider2D>();
                go.AddComponent<Rigidbody2D>();
            }
            bloque = Escenas.Comp<TriggerMoverBall_vB>("Bloque");
            bloque.rb = bloque.gameObject.AddComponent<Rigidbody2D>();
            bloque.rb.bodyType = RigidbodyType2D.Kinematic;
            ball = Bola();
            pared = Escenas.Obj("Pared");
        });
        EngineHost.RunFrame(0.1f);
        Rigidbody2D rb = bomba.GetComponent<Rigidbody2D>();
        // After one frame the bomb set to the right moves at (3.25, -3.25); the vertical tutorial
        // bomb waits for InitMove and then moves straight up at 4.5.
        Assert.Equal(new Vector2(3.25f, -3.25f), rb.velocity);
        Assert.Equal(Vector2.zero, tuto.GetComponent<Rigidbody2D>().velocity);
        EventManagerLevels.InitMove();
        Assert.Equal(new Vector2(0f, 4.5f), tuto.GetComponent<Rigidbody2D>().velocity);

        // The wall contact passes the reversed velocity and an upward normal; afterwards the speed
        // is 6.5, up from about 4.6 (3.25 times the square root of 2), and it heads up.
        bomba.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(pared, rb.velocity * -1f, new Vector2(0f, 1f)));
        Assert.Equal(6.5f, rb.velocity.magnitude, 3);
        Assert.True(rb.velocity.y > 0f);
        // The block turns dynamic only when the ball hits it; a wall leaves it kinematic.
        bloque.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(pared, Vector2.zero));
        Assert.Equal(RigidbodyType2D.Kinematic, bloque.rb.bodyType);
        bloque.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ball, Vector2.zero));
        Assert.Equal(RigidbodyType2D.Dynamic, bloque.rb.bodyType);
        // A bomb touching the ball sets gameState to -1.
        bomba.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ball, Vector2.zero));
        Assert.Equal(-1, GameControl.gameState);

        // DetenerMapa removes both bombs within a frame.
        EventManagerLevels.DetenerMapa();
        EngineHost.RunFrame(0.1f);
        Assert.True(bomba == null && tuto == null);
    }
}
