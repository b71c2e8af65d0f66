using UnityEngine;

public class AditivoEfectoMaterial : MonoBehaviour
{
    public Material mt_Inicio;
    public SpriteRenderer sp;
    // Start is called before the first frame update
    void Start()
    {
         // Replaces the Inspector material with the loader's shared one, so an active object named
         // LoadPrefabLevel must exist.
         mt_Inicio = GameObject.Find("LoadPrefabLevel").GetComponent<CargadorPrefabLevel>().mat_Externo;
         sp = GetComponent<SpriteRenderer>();
         sp.material = mt_Inicio;
    }
}
