using UnityEngine;

public class PlayMoreGamesBtn : MonoBehaviour
{
	#region Methods

	// Use this for initialization
	void Start()
	{
		
	}
	
	// run when more game button is clicked
	public void onPress()
	{
		// Hands this script to the hosting page, which must define SpilGamesAPIAdapter.
		Application.ExternalEval("SpilGamesAPIAdapter.moreGamesAction()");
	}
	#endregion
}
