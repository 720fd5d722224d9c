/*
 * Animates the pause panel in and out by playing a position tween forward or in reverse, and
 * refreshes its score and rank labels every frame.
 */
using UnityEngine;

public class LevelPauseWindow : MonoBehaviour {

	public TweenPosition twPos;
	public UILabel ScoreCount;
	public UILabel RankCount;

	void StateWindow(bool state){
		if (state) {
			twPos.enabled = true;
			twPos.PlayForward ();
		}else{
			twPos.PlayReverse ();
		}
	}

	void Update(){
		if (AppSocial.Instance.ActiveSocialAll) {
			// With social features on, the label shows the larger of the social and local scores.
			if(AppSocial.Instance.PlayerScore > App.Instance.PlayerScore){
				ScoreCount.text = AppSocial.Instance.PlayerScore + "";
			}else{
				ScoreCount.text = App.Instance.PlayerScore + "";
			}

			// The friends rank is preferred over the global rank. A value of zero or less is
			// treated as unknown and shows "--".
			if(AppSocial.Instance.PlayerRankFriends > 0){
				RankCount.text = AppSocial.Instance.PlayerRankFriends + "";
			}else if(AppSocial.Instance.PlayerRankGlobal > 0){
				RankCount.text = AppSocial.Instance.PlayerRankGlobal + "";
			}else{
				RankCount.text = "--";
			}

		}else{
			ScoreCount.text = PlayerPrefs.GetInt ("Score") + "";
			RankCount.text = "--";
		}
	}

}
