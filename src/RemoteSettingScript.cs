/*
 * Shows an info text read from Unity Remote Settings. It flashes its button while the remote "id"
 * differs from the id last acknowledged, which is stored in PlayerPrefs under "remote". Start
 * loads that saved id, subscribes to updates and, after one second, reads the id and the
 * language-specific text. Pressing the button refreshes the text; if the button is flashing, it
 * stops the flashing and saves the current id as seen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RemoteSettingScript : MonoBehaviour
{

	public string info;
	public float duracion;
	public int oldID = -1;
	public int id = -1;
	public bool isParpadeo;
	//cambio
	public Image img;
	private Color activo = Color.green;
	private Color noActivo = Color.white;
	public Text txtInfo;

    private void OnDisable()
    {
        StopCoroutine("ParpadearButton");
		StopCoroutine(EsperarRemote());
    }
    private void OnDestroy()
    {
        // Removes the handler from the static Updated event so that the event keeps no reference
        // to this destroyed object.
        RemoteSettings.Updated -= HandleRemoteUpdate;
    }
    // Use this for initialization
    void Start()
	{
		if (PlayerPrefs.HasKey("remote"))
		{
			oldID = PlayerPrefs.GetInt("remote");
		}
		else
		{
			oldID = -1;
		}
		RemoteSettings.Updated += HandleRemoteUpdate;
		StartCoroutine(EsperarRemote());
	}

	IEnumerator EsperarRemote()
	{
		yield return new WaitForSeconds(1F);
		// The current field value is the fallback when the key is absent, so id stays -1 until a
		// remote value arrives.
		id = RemoteSettings.GetInt("id", id);
		//cambxio uk esp
		if (StaticValues.isUK)
		{
			info = RemoteSettings.GetString("infoUK", info);
		}
		else
		{
			info = RemoteSettings.GetString("infoSP", info);
		}

		OrdenarTexto();
		//cambio
		if (oldID != id)
		{
			StartCoroutine("ParpadearButton");
		}
	}

	void HandleRemoteUpdate()
	{
		id = RemoteSettings.GetInt("id", id);
		//cambxio uk esp
		if (StaticValues.isUK)
		{
			info = RemoteSettings.GetString("infoUK", info);
		}
		else
		{
			info = RemoteSettings.GetString("infoSP", info);
		}
	}

	IEnumerator ParpadearButton()
	{
		isParpadeo = true;
		// Each colour phase lasts duracion seconds; for example, a duracion of 0.5 toggles the
		// colour twice a second.
		float rateA = 1.0f / duracion;
		float t = 0.0f;
		bool isActivo = false;
		img.color = noActivo;

		while (isParpadeo)
		{
			t = 0.0f;
			// Also checks isParpadeo inside the timing loop, so a button press ends the flashing
			// on the next frame instead of after the phase.
			while (t < 1.0f && isParpadeo )
			{
				t += Time.deltaTime * rateA;
				yield return null;
			}
			if (isActivo)
			{
				img.color = noActivo;
				isActivo = false;
			}
			else
			{
				img.color = activo;
				isActivo = true;
			}
			yield return null;
		}

		// Leaves the button white once the flashing stops.
		img.color = noActivo;


	}

	public void ButtonInformacion()
	{
		//cambxio uk esp
		if (StaticValues.isUK)
		{
			info = RemoteSettings.GetString("infoUK", info);
		}
		else
		{
			info = RemoteSettings.GetString("infoSP", info);
		}
		OrdenarTexto();

		if (isParpadeo)
		{
			//apagar
			isParpadeo = false;
			PlayerPrefs.SetInt("remote", id);
		}

	}
	void OrdenarTexto()
	{
		// Both "<<" and "..." act as line breaks; for example, "A<<B...C" becomes three lines,
		// each preceded by a newline.
		string[] sep = new string[] { "<<", "..." };
		string[] strArray = info.Split(sep, System.StringSplitOptions.RemoveEmptyEntries);
		txtInfo.text = string.Empty;
		foreach (string a in strArray)
		{
			txtInfo.text += "\n" + a;
		}
	}
}
