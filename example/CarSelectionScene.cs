using UnityEngine;

public static class CarSelectionScene
{
	public static void Build () { }
}
