using UnityEngine;

/// <summary>
/// Process-wide state shared across scenes. It resets only when the app restarts.
/// </summary>
public static class StaticValues
{
	public static int lvlGame=0;//lvl actual por cual voy,la creo cuando pulso mundo o next mundo,realmente esta variable esta de mas
	public static int mundoLvl = 0;//guardar lvl,en que mundo estoy
	public static int coins = 0;
	public static int skinIndex;

	/// <summary>
	/// Prefix of the Resources folder. Skin sprites load from ruta + "/" + skin name.
	/// </summary>
	public static string ruta;
	public static int lvlLoad;//lvl a cargar,aqui cargo el lvl a cargar.cuando he terminado mundo,cargo lvl0
	public static MenuStep step;
	public static bool isMusicFondo;
	public static bool isMusicEffect;
	public static int showPanelRate;

	public static bool isHelp;
	public static float timerSaved=-5f;
	public static float maxTimer=60f;
	public static bool isUK;
	public static int totalFallo = 2;
	public static int falloCount;
	public static bool isShowInter;
	public static int tipoPubli;

}
