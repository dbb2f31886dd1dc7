/*
 * Builds a scrollable two-column list of level buttons when the scene starts, then loads the scene
 * of whichever button is clicked. Each row covers two consecutive scene indices, starting at
 * levelOffset. Each cell is renamed to its scene index so that GameSelected can parse the name
 * back into a level number. Titles and lock state come from DataHelper, indexed by scene index
 * minus levelOffset. The mode toggle switches GameBase.Mode between the two free modes and is
 * hidden in Challenge mode.
 */
using UnityEngine;

public class GamesList : MonoBehaviour
{
	public tk2dUILayout prefabItem;
	private tk2dUIScrollableArea autoScrollableArea;
	public tk2dUIToggleButton switchMode;
	
	public static readonly int levelOffset = 2;
	public static readonly int levelEndIndex = 10;
	
	void Start ()
	{
		switchMode.OnToggle += SwitchModeToggle;
		autoScrollableArea = GetComponent<tk2dUIScrollableArea> ();
		
		// With levelOffset 2 and levelEndIndex 10, rows start at scene indices 2, 4, 6, 8 and 10,
		// fewer if Application.levelCount is smaller; the i > levelEndIndex check stops the loop
		// after the row at 10.
		for (int i=levelOffset; i<Application.levelCount; i+=2) {
			// max amount of levels
			if (i > levelEndIndex) {
				break;
			}
			
			// init prefab itesm
			tk2dUILayout layout = (tk2dUILayout)Instantiate (prefabItem);
			// Each row is inserted at index ItemCount, that is at the end, so rows appear in
			// ascending scene order.
			autoScrollableArea.ContentLayoutContainer.AddLayoutAtIndex (layout, tk2dUILayoutItem.FixedSizeLayoutItem (), autoScrollableArea.ContentLayoutContainer.ItemCount);
			layout.transform.gameObject.SetActive (true);
			for (int j=0; j<=1; j++) {
				// init gameobject
				string which = j == 0 ? "L" : "R";
				
				// Only the right cell of a row whose right index reaches levelEndIndex becomes the
				// "more games" tile; with the defaults that is the cell for 11 in the row at 10.
				if ((j == 1) && (i + j >= levelEndIndex)) {
					// more games item
					layout.transform.Find ("UIItemR" + "/Thumb/GameItem/Btn").gameObject.SetActive (false);
					layout.transform.Find ("UIItemR" + "/Thumb").GetComponent<tk2dSprite> ().SetSprite ("thumb_" + TranslateHelper.GetTranlatedString ("moreGames"));
				} else {
					// event listener
					layout.transform.Find ("UIItem" + which).GetComponent<tk2dUIItem> ().OnClickUIItem += GameSelected;
					
					// set image
					layout.transform.Find ("UIItem" + which + "/Thumb").GetComponent<tk2dSprite> ().SetSprite ("thumb_" + (i + j).ToString ().PadLeft (2, '0'));
					
					// set title
					layout.transform.Find ("UIItem" + which + "/Thumb/GameItem/Btn/Txt").GetComponent<tk2dTextMesh> ().text = DataHelper.titles [i + j - levelOffset];
					
					// lock
					bool locked = DataHelper.CheckLock (i + j - levelOffset);
					if (!locked) {
						// The lock object is only ever switched off here; for locked levels it
						// keeps whatever state the prefab gives it.
						layout.transform.Find ("UIItem" + which + "/Thumb/GameItem/Btn/lock").gameObject.SetActive (false);
					}
					
					// set level index
					layout.transform.Find ("UIItem" + which).GetComponent<tk2dUIItem> ().gameObject.name = (i + j).ToString ();
				}
			}
		}
		
		TranslateHelper.CheckTranslate ();
		
		if (GameBase.Mode == GameMode.Challenge) {
			switchMode.gameObject.SetActive (false);
		} else {
			// Sets the toggle so that it matches the current free mode, FreeLow being on.
			switchMode.IsOn = GameBase.Mode == GameMode.FreeLow;
		}
		
		// hide ads
		AdsController.HideBanner ();
	}
	
	void Update ()
	{
		
	}
	
	private void GameSelected (tk2dUIItem clickedUIItem)
	{
		Application.LoadLevel (int.Parse (clickedUIItem.name));
	}
	
	private void Exit ()
	{
		Application.LoadLevel ("Home");
	}
	
	private void SwitchModeToggle (tk2dUIToggleButton sender)
	{
		if (sender.IsOn) {
			GameBase.Mode = GameMode.FreeLow;
		} else {
			GameBase.Mode = GameMode.FreeHigh;
		}
	}
}
