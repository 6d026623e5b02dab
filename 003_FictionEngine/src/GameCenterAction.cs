using UnityEngine;
using Helper.UI;

public class GameCenterAction : MenuAction {
	private void Awake ()
	{
		// Hides this menu entry as soon as it wakes.
		this.gameObject.SetActive (false);
	}

	public override void Execute ()
	{
		base.Execute ();

		if (UnityEngine.Social.localUser.authenticated) {
			GameCenterManager.instance.ShowAchievements ();
		}
		else {
			// Signs in first; achievements open only if the callback reports success, otherwise
			// nothing is shown.
			GameCenterManager.instance.Authenticate (delegate (bool result) {
				if (result) {
					GameCenterManager.instance.ShowAchievements ();
				}
			});
		}
	}
}
