using UnityEngine;

public class GameCenterAction : MenuAction {
	private void Awake ()
	{
		this.gameObject.SetActive (false);
	}

	public override void execute ()
	{
		base.execute ();

		if (UnityEngine.Social.localUser.authenticated) {
			GameCenterManager.instance.showAchievements ();
		}
		else {
			// Achievements appear only after sign-in succeeds; a failed sign-in shows nothing.
			GameCenterManager.instance.authenticate (delegate (bool result) {
				if (result) {
					GameCenterManager.instance.showAchievements ();
				}
			});
		}
	}
}
