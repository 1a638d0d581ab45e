// Stand-ins for the ad services the game calls. They show nothing and write one line naming the ad asked for.
using UnityEngine;

public class GPA {
	public static readonly GPA Instance = new GPA();

	public void ShowAd (int ad) { Engine.Log("ad: GPA " + ad); }
}

public class UIData {
	public static readonly UIData _Instance = new UIData();

	public void ShowAd (string place) { Engine.Log("ad: UIData " + place); }
}
