/*
 * Defines the saved game state and its JSON persistence. NivelControl holds the version, one
 * MundoLevel per world with a star value and an active flag per level, the coin count and the ball
 * skins. SaveLoad keeps one static NivelControl that callers create with IniciarSaveLoad or fill
 * with Load, change through the struct's methods, and write with Save. JsonUtility serialises the
 * public fields, including both lists, to a single file under persistentDataPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

[Serializable]
public struct Skins
{
    public bool isActivo;
    public bool isDesbloqueado;
    public string name;

    public void DesbloquearSkin()
    {
        this.isDesbloqueado = true;
    }

    public void ActivarDesactivarSkin(bool s)
    {
        this.isActivo = s;
    }
}

[Serializable]
public struct MundoLevel
{
    public int totalNiveles;
    public int[] estrellas;
    public bool[] isActivo;

    public MundoLevel(int t)
    {
        // Allocates t + 1 entries, so t = 20 gives indices 0 through 20, and each entry starts
        // with -1 stars and inactive.
        this.totalNiveles = t + 1;
        this.estrellas = new int[this.totalNiveles];
        this.isActivo = new bool[this.totalNiveles];
        for (int i = 0; i < this.totalNiveles; i++)
        {
            this.estrellas[i] = -1;
            this.isActivo[i] = false;
        }
    }

    /// <summary>
    /// This works even through a List copy of the struct, because the copy still points to the same
    /// array.
    /// </summary>
    public void ActivarLevel(int lvl)
    {
        this.isActivo[lvl] = true;
    }

    public void AsignarEstrellas(int lvl, int s)
    {
        this.estrellas[lvl] = s;
    }
}

[Serializable]
public struct NivelControl
{
    public int version;
    public int tWorlds;
    public int tSkins;
    public List<MundoLevel> mundo;
    public int monedas;
    public List<Skins> skinsBall;
    public int indexSkinActiva;

    /// <summary>
    /// The parameter order here is (version, skins, worlds, levels), while IniciarSaveLoad takes
    /// (version, worlds, levels, skins) and reorders them.
    /// </summary>
    public NivelControl(int v, int s, int m, int lvl)
    {
        this.version = v;
        this.tWorlds = m;
        this.tSkins = s;
        this.mundo = new List<MundoLevel>();
        for (int i = 0; i < m; i++)
        {
            this.mundo.Add(new MundoLevel(lvl));
        }
        this.monedas = 0;
        // This requires m of at least 1, because with no worlds the index 0 throws. Only level 0
        // of world 0 starts active.
        this.mundo[0].ActivarLevel(0);
        this.skinsBall = new List<Skins>();
        this.indexSkinActiva = 0;
    }

    public void SumarMonedas(int c)
    {
        this.monedas += c;
    }

    public void RestarMonedas(int c)
    {
        this.monedas -= c;
    }

    public void ActualizarTotalMundos(int m, int lvl)
    {
        // Only appends worlds. Existing entries keep their stars and flags, and a smaller m leaves
        // the list as it is while still setting tWorlds.
        for (int i = this.mundo.Count; i < m; i++)
        {
            this.mundo.Add(new MundoLevel(lvl));
        }
        this.tWorlds = m;
    }

    public void AddSkin(string name)
    {
        Skins skins;
        skins.name = name;
        skins.isActivo = false;
        skins.isDesbloqueado = false;
        this.skinsBall.Add(skins);
    }

    public bool isMismoTotalSkins(int t)
    {
        if (this.skinsBall.Count == t)
        {
            return true;
        }
        return false;
    }

    public void ResetSkins()
    {
        this.indexSkinActiva = 0;
        this.skinsBall.Clear();
    }

    /// <summary>
    /// The List indexer returns a copy of the struct, so each change is read, modified and written
    /// back. It clears isActivo on the old index and then sets it on index n.
    /// </summary>
    public void AsignarNuevaSkinActiva(int n)
    {
        Skins value = this.skinsBall[this.indexSkinActiva];
        value.isActivo = false;
        this.skinsBall[this.indexSkinActiva] = value;
        this.indexSkinActiva = n;
        value = this.skinsBall[this.indexSkinActiva];
        value.isActivo = true;
        this.skinsBall[this.indexSkinActiva] = value;
    }

    public void DesbloquearSkin(int n)
    {
        Skins value = this.skinsBall[n];
        value.isDesbloqueado = true;
        this.skinsBall[n] = value;
    }
}

public class SaveLoad
{

    public static NivelControl nivelesGameControl;

    public static void IniciarSaveLoad(int v, int w, int lvl, int s)
    {
        SaveLoad.nivelesGameControl = new NivelControl(v, s, w, lvl);
    }

    public static bool isMismaVersionGame(int v)
    {
        if (v == SaveLoad.nivelesGameControl.version)
        {
            return true;
        }
        return false;
    }

    public static void Save()
    {
        string json = JsonUtility.ToJson(SaveLoad.nivelesGameControl);
        File.WriteAllText(Application.persistentDataPath + "/savedGamesFTW.ggg", json);
    }

    /// <summary>
    /// Returns 0 when no file exists and 1 after a successful parse. It returns -1 when reading or
    /// parsing throws, and in that case nivelesGameControl keeps its previous value because the
    /// assignment never runs.
    /// </summary>
    public static int Load()
    {
        if (File.Exists(Application.persistentDataPath + "/savedGamesFTW.ggg"))
        {
            try
            {
                string json = File.ReadAllText(Application.persistentDataPath + "/savedGamesFTW.ggg");
                SaveLoad.nivelesGameControl = JsonUtility.FromJson<NivelControl>(json);
            }
            catch (Exception)
            {
                return -1;
            }

            return 1;
        }
        return 0;
    }

    public static bool isFileExist()
    {
        if (File.Exists(Application.persistentDataPath + "/savedGamesFTW.ggg"))
        {
            return true;
        }
        return false;
    }
}
