/*
 * Rescales every GUI-tagged GUITexture from an 800x480 layout to the screen, then leaves only
 * guiObjectsFirstShow visible. guiObjects are activated first because FindGameObjectsWithTag
 * returns only active objects.
 */
using UnityEngine;

public class AdjustGui : MonoBehaviour
{
	public static float xScale;
	public static float yScale;
	
	public GameObject[] guiObjects;
	public GameObject[] guiObjectsFirstShow;
	
	private void showAllGuis()
	{
		foreach( GameObject gogo in guiObjects )
		{
			gogo.SetActiveRecursively( true );
		}
		
	}
	
	private void hideAllGuis()
	{
		foreach( GameObject gogo in guiObjects )
		{
			gogo.SetActiveRecursively( false );
		}
		
		foreach( GameObject gogo in guiObjectsFirstShow )
		{
			gogo.SetActiveRecursively( true );
		}
	}
	
	
	void Start ()
	{
		showAllGuis();
		xScale = Screen.width / 800.0f;
		yScale = Screen.height / 480.0f;
		
		GameObject[] guiGameObject = GameObject.FindGameObjectsWithTag( "GUI" );
		
		foreach( GameObject gogo in guiGameObject )
		{
			GUITexture gt = gogo.GetComponent< GUITexture >();
			if( gt )
			{
				AdjustGuiTexture( gt );
			}
		}
		
		hideAllGuis();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void AdjustGuiTexture( GUITexture guiTexture )
	{
		Rect pInset = guiTexture.pixelInset;
		pInset.y = ( 240 - pInset.y - pInset.height ) * yScale;
		
		// Squares scale height by xScale to stay square. E.g. at 1600x960, y 100 with height 50
		// gives y' 180, height 100, final y 200.
		if( pInset.width == pInset.height )
			pInset.height *= xScale;
		else
			pInset.height *= yScale;

		pInset.x *= xScale;
		pInset.width *= xScale;
		pInset.y = Screen.height * 0.5f - pInset.y - pInset.height;
		
		
		guiTexture.pixelInset = pInset;
	}
}
