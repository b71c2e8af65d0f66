/*
 * Level with no extra behavior; it only runs the base setup.
 */
using UnityEngine;

public class Nivel_Mundo0_Tuto : LevelScript
{
    public override void Start()
    {
        base.Start();
    }
}
