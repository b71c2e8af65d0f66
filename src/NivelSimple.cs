/*
 * Level script that adds nothing to LevelScript's start behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NivelSimple : LevelScript {
	public override void Start () {
		base.Start();
	}
}
