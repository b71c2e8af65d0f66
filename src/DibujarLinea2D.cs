using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DibujarLinea2D : MonoBehaviour
{
    public GameControl scriptGameControl;
    public LineRenderer line;
    private GameObject auxCol;
    Vector2 mousePos;

    Vector2 startPos;
    Vector2 endPos;
    Vector2 midPoint;

    public float angle;
    BoxCollider2D col;
    Coroutine rutinaReducir;

    public bool seBorraAlGolpear; //La linea se borra al golpear, si si es "Nuevo nivel", si no vale cero sigue la linea
    public bool lineaCreada;

    public bool seReduceLinea;
    public float TiempoEnHacerReduccion;
    public float VelocidadReducir;
    public float tiempoLLamarReducir;
    Coroutine rutinaEsperarAntesLlamadaReducir;

    public Color colorLinea;

    Coroutine auxCorutine;
    int layer_mask;

    RaycastHit2D hit;

    Vector2 vAuxStart;
    Vector2 vAuxFin;

    void OnDisable()
    {
        if (rutinaReducir != null)
        {
            StopCoroutine(rutinaReducir);
        }

        if (rutinaEsperarAntesLlamadaReducir != null)
        {
            StopCoroutine(rutinaEsperarAntesLlamadaReducir);
        }

        if (auxCorutine != null)
        {
            StopCoroutine(auxCorutine);
        }
    }

    void Awake()
    {
        createLine();
        auxCorutine = null;
        layer_mask = LayerMask.GetMask("PanelGame");
    }

    public void IniciarValoresNivel(bool _hayReduccion, bool _ReducirTiempo, float _tiempoLlamarReducir, float _tiempoReducir, float _VelocidadReducir, bool borrar, Color c)
    {
        this.seBorraAlGolpear = borrar;
        this.seReduceLinea = _hayReduccion;
        this.tiempoLLamarReducir = _tiempoLlamarReducir;
        this.TiempoEnHacerReduccion = _tiempoReducir;
        this.VelocidadReducir = _VelocidadReducir;
        ReducirenTiempo = _ReducirTiempo;
        colorLinea = c;
        createLine();
    }

    void createLine()
    {
        line.positionCount = 2; //2 puntos de linea
        line.startWidth = 0.1f;
        line.endWidth= 0.1f;
        float alpha = 1.0f;
        Gradient gradient = new Gradient();
        gradient.SetKeys(new GradientColorKey[] { new GradientColorKey(colorLinea, 0.0f), new GradientColorKey(colorLinea, 1.0f) },
            new GradientAlphaKey[] { new GradientAlphaKey(alpha, 0.0f), new GradientAlphaKey(alpha, 1.0f) });
        line.colorGradient = gradient;

        line.useWorldSpace = true;
    }

    void addColliderToLine()
    {
        auxCol = new GameObject("Collider");
        col = auxCol.AddComponent<BoxCollider2D>();
        if (seBorraAlGolpear)
        {
            auxCol.AddComponent<BorrarLinea>();
        }

        auxCol.tag = transform.tag;
        col.transform.parent = line.transform;
        // The box is as long as the drawn segment and 0.1 thick, matching the line width.
        float lineLength = Vector2.Distance(startPos, endPos);
        col.size = new Vector2(lineLength, 0.1F);
        midPoint = (startPos + endPos) / 2; //Punto medio de la linea
        col.transform.position = midPoint; //Pongo el collider en el punto medio

        //Calculo el angulo de rotacion
        angle = (Mathf.Abs(startPos.y - endPos.y)) / (Mathf.Abs(startPos.x - endPos.x));
        // The sign goes negative when one end is up and to the left of the other, so the box tilts
        // the same way as the line.
        if ((startPos.y < endPos.y && startPos.x > endPos.x) || (endPos.y < startPos.y && endPos.x > startPos.x))
        {
            angle *= -1;
        }
        // Example: a rise of 1 over a run of 1 gives Atan(1), which is 45 degrees.
        angle = Mathf.Rad2Deg * Mathf.Atan(angle);
        col.transform.Rotate(0, 0, angle);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            bool esPosiblePulsar = false;
             // A zero direction tests only the touch point; only hits on the PanelGame layer
             // tagged panelGame start a line.
             hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition) , Vector2.zero, Mathf.Infinity, layer_mask);
 
            if (hit.collider != null && hit.collider.tag== "panelGame")
            {
                esPosiblePulsar = true;
            }
            if (esPosiblePulsar && GameControl.isGameActive)
            {
                // Stops any stroke still in progress so only one is drawn at a time.
                if (auxCorutine != null)
                {
                    StopCoroutine(auxCorutine);
                }

                if (seBorraAlGolpear)
                {
                    // A line hidden by LLamadaBorrarLinea has width zero, so it is shown again for
                    // the new stroke.
                    line.widthMultiplier = 1F;
                }
                lineaCreada = false;
                auxCorutine = StartCoroutine("PulsarButton");
            }
        }
    }

    IEnumerator PulsarButton()
    {
        if (seReduceLinea)
        {
            if (rutinaReducir != null)
            {
                StopCoroutine(rutinaReducir);
            }

            if (rutinaEsperarAntesLlamadaReducir != null)
            {
                StopCoroutine(rutinaEsperarAntesLlamadaReducir);
            }

        }

        if (auxCol != null)
        {

            // Only one line at a time: the old collider goes before the new stroke starts.
            Destroy(auxCol);
        }
        //Guardo la posicion del mouse.
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        //Guardo la posicion en el line renderer
        line.SetPosition(0, mousePos);
        line.SetPosition(1, mousePos);
        startPos = mousePos;
        // Waits one frame before polling the held button.
        yield return null;
        while (Input.GetMouseButton(0))
        {
            if (line)
            {
                mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                //Guardo la posicion del mouse
                line.SetPosition(1, mousePos);
            }
            yield return null;
        }
        //El boton del mouse se ha soltado
        if (line)
        {
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            //Guardo la posicion del mouse
            line.SetPosition(1, mousePos);
            endPos = mousePos;
            //Si la longitud es como un punto, no aparece nada. Si miro el valor, veo que es
            //Muy pequeño, asique comparo por si es igual
            bool puedoCrearLinea = true;
            // A tap with no movement makes no collider and does not count as a line, which would
            // give a zero-length box.
            if (startPos.x == endPos.x && startPos.y == endPos.y)
            {
                puedoCrearLinea = false;
            }
            else
            {
                addColliderToLine();
                scriptGameControl.SubirContadorLinea();
            }
            if (puedoCrearLinea)
            {
                MusicManager.instance.Sonido_Effect_CrearLinea();
                lineaCreada = true;
                if (seReduceLinea)
                {
                    // Shrinking only starts after tiempoLLamarReducir seconds of waiting.
                    rutinaEsperarAntesLlamadaReducir = StartCoroutine(rutinaEsperaUnTiempo());
                }
            }
        }
    }

    //Depreciado, ya no se usa en nivel nuevo
    IEnumerator ReducirLinea()
    {
        float tiempo = 0F;
        col.transform.Rotate(0, 0, 0);
        while (tiempo < 1)
        {
            //De Start a MidPoint , de "0" a "1" parte
            vAuxStart = new Vector2(Mathf.Lerp(startPos.x, midPoint.x, tiempo), Mathf.Lerp(startPos.y, midPoint.y, tiempo));
            //De End a MidPoint , de "0" a "1" parte
            vAuxFin = new Vector2(Mathf.Lerp(endPos.x, midPoint.x, tiempo), Mathf.Lerp(endPos.y, midPoint.y, tiempo));

            line.SetPosition(0, vAuxStart);
            line.SetPosition(1, vAuxFin);

            float lineLength = Vector2.Distance(vAuxStart, vAuxFin);
            col.size = new Vector2(lineLength, 0.1F); //Cambio el collider de la linea
            tiempo += 0.5f * Time.deltaTime; //Velocidad reduccion
            yield return true;
        }
    }

    //CAMBIO, AHORA EL TIEMPO QUE SE TARDA EN HACER LA REDUCCION ES UN TIEMPO DADO
    [Header("Otra forma de reducir el lerp, todo en  tiempo y no velocidad constante")]
    public bool ReducirenTiempo;

    IEnumerator Nuevo_ReducirLinea()
    {
        //DESTROZAR PARA QUE SOLO UN HILO DE CORRUTINA
        StopCoroutine(rutinaEsperarAntesLlamadaReducir);
        float tiempo = 0F;
        col.transform.Rotate(0, 0, 0);
        // Time mode ends after TiempoEnHacerReduccion seconds, e.g. 2 s gives a rate of 0.5 per
        // second.
        float rateTiempo = 1 / TiempoEnHacerReduccion;
        // Speed mode uses the half length: with 3 units to the midpoint and VelocidadReducir 1.5,
        // each end moves 1.5 units per second and finishes in 2 s.
        float rateVelocity = (1 / Vector2.Distance(startPos, midPoint)) * VelocidadReducir;
        float rate;
        if (ReducirenTiempo)
        {
            rate = rateTiempo;
        }
        else
        {
            rate = rateVelocity;
        }

        // Both ends move to the midpoint together, and the collider shrinks with them until it is
        // removed.
        while (tiempo < 1)
        {
            //De Start a MidPoint , de "0" a "1" parte
            vAuxStart = new Vector2(Mathf.Lerp(startPos.x, midPoint.x, tiempo), Mathf.Lerp(startPos.y, midPoint.y, tiempo));
            //De End a MidPoint , de "0" a "1" parte
            vAuxFin = new Vector2(Mathf.Lerp(endPos.x, midPoint.x, tiempo), Mathf.Lerp(endPos.y, midPoint.y, tiempo));

            line.SetPosition(0, vAuxStart);
            line.SetPosition(1, vAuxFin);

            float lineLength = Vector2.Distance(vAuxStart, vAuxFin);
            col.size = new Vector2(lineLength, 0.1F); //Cambio el collider de la linea

            tiempo += Time.deltaTime * rate; //Velocidad reduccion
            yield return true;
        }
        if (auxCol != null)
        {

            Destroy(auxCol);
        }
        // Collapses the line to one point so nothing is left drawn.
        line.SetPosition(0, midPoint);
        line.SetPosition(1, midPoint);
    }

    IEnumerator rutinaEsperaUnTiempo()
    {
        yield return new WaitForSeconds(tiempoLLamarReducir);

        if (lineaCreada)
        {
            rutinaReducir = StartCoroutine(Nuevo_ReducirLinea());
        }
        else
        {
            yield return true;
        }
    }

    //IMPORTANTE AHORA BORRARA U OCULTARA LA LINEA
    public void LLamadaBorrarLinea()
    {
        if (seReduceLinea)
        {
            if (rutinaReducir != null)
            {
                StopCoroutine(rutinaReducir);
            }

            if (rutinaEsperarAntesLlamadaReducir != null)
            {
                StopCoroutine(rutinaEsperarAntesLlamadaReducir);
            }
        }
        // The line is hidden by width, not destroyed; the next stroke sets the width back.
        line.widthMultiplier = 0F;
    }
}
