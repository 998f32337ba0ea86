/*
 * Builds a grid of level-select buttons once at Start by cloning butPref under this object's
 * RectTransform: yNum rows of xNum columns, offset from the prefab's anchored position by xSpacing
 * per column and ySpacing per row downward. Each clone's LevelButton gets the level number 1 +
 * row*xNum + column. Numbers up to lvlMgr.lastLevel are shown as the label, and higher ones are
 * left blank and made non-interactable. setAnchor turns pixel offsets into anchor fractions of the
 * parent rect, so the grid stretches with the parent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GenerateButton : MonoBehaviour {
	public GameObject butPref;
	public float xSpacing;
	public float ySpacing;
	
	public MainLevelManager lvlMgr;
	
	public int xNum;
	public int yNum;
	
	public List<GameObject> butList = new List<GameObject>();
	
	
	// Use this for initialization
	void Start () {
		makeButtons ();
	}
	
	void makeButtons()
	{
		RectTransform rt = butPref.GetComponent<RectTransform>();
		Vector3 ap = rt.anchoredPosition3D;
		
		for (int i = 0; i < yNum; i++) {
			for (int j = 0; j < xNum; j++) {
				
				GameObject button = Instantiate (butPref) as GameObject;
				RectTransform buttonRt = button.GetComponent<RectTransform>();
				
				buttonRt.SetParent(transform);

				buttonRt.anchoredPosition3D = ap;
				buttonRt.sizeDelta = rt.sizeDelta;
				buttonRt.localScale = rt.localScale;
				
				// Converts the copied prefab offsets into parent-relative anchors before the grid
				// shift is applied.
				setAnchor(buttonRt, GetComponent<RectTransform>());
				
				Vector3 ap2 = buttonRt.anchoredPosition3D;
				
				// For column 2 and row 1 with spacings of 100, x moves right by 200 and y moves
				// down by 100.
				ap2.x += xSpacing*j;
				ap2.y -= ySpacing*i;
				
				
				buttonRt.anchoredPosition = ap2;
				button.SetActive(true);
				
				// Anchoring again folds the grid shift into the anchors as well, so the offsets
				// end at zero.
				setAnchor(buttonRt, GetComponent<RectTransform>());

				
				//Find the Child of the GameObject
				
				foreach(Transform child in button.transform)
				{
					Text txt = child.GetComponent<Text>();

					if(child != null)
					{

						// With xNum 5, row 1 and column 2 give 1 + 5 + 2 = 8.
						int num = 1+(i*xNum)+j;

						button.GetComponent<LevelButton>().levelNum = num;

						// lastLevel is inclusive: a button whose number equals it stays playable.
						if(num <= lvlMgr.lastLevel)
						{
							txt.text = num + "";


							
						}
						else
						{
							txt.text = "";

							Button btn = button.GetComponent<Button>();
							
							btn.interactable = false;
							
						}
						
					}
				}
			}
			
		}
		
	}

	/// <summary>
	/// Each anchor edge moves by its offset divided by the parent size; an offsetMin.x of 50 in a
	/// 500-wide parent adds 0.1.
	/// </summary>
	void setAnchor(RectTransform t, RectTransform pt)
	{
		Vector2 anchorMin;
		
		Vector2 anchorMax;
		
		anchorMin = new Vector2(t.anchorMin.x + t.offsetMin.x/pt.rect.width,

		                        t.anchorMin.y + t.offsetMin.y/pt.rect.height);
		
		anchorMax = new Vector2(t.anchorMax.x + t.offsetMax.x/pt.rect.width,

		                        t.anchorMax.y + t.offsetMax.y/pt.rect.height);
		
		t.anchorMin = anchorMin;
		
		t.anchorMax = anchorMax;
		
		t.offsetMax = new Vector2(0,0);
		
		t.offsetMin = new Vector2(0,0);
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
