using UnityEngine;

// class that controls the branding logo button
// reference to the button element is set in unity editor
public class BrandingLogoBtn : MonoBehaviour
{
	public GUIElement button;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	// run when branding logo button is clicked
	public void onClick()
	{		
		// Runs this JavaScript in the hosting page; the page must define SpilGamesAPIAdapter, and
		// nothing here reports whether it ran.
		Application.ExternalEval("SpilGamesAPIAdapter.brandingLogoAction();");
	}
}
