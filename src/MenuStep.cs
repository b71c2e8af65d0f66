/// <summary>
/// Menu step.
/// </summary>
public enum MenuStep
{  
	/// <summary>
	/// Menu zero.
	/// </summary>
	None=0,
	/// <summary>
	///world list menu
	/// </summary>
	World=1,
	/// <summary>
	///level list menu
	/// </summary>
	Levels=2,
	/// <summary>
	/// The level options menu.
	/// </summary>
	Panel=3
}
