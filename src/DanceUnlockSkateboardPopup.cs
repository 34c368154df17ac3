/*
 * Shows a skateboard picked at random from danceData.relatedSkateboards, loading its sprite and
 * material from Resources by its id.
 */
using UnityEngine;
using TabTale;
using UnityEngine.UI;
using ZenmeNia;
using Game;
using System;

public class DanceUnlockSkateboardPopup : GameView 
{
	public Image skateboardImage;

	[Inject]
	public GameDanceData danceData { get; set; }

	[Inject]
	public TallenorAssetControl assetControl { get; set; }

	protected override void Start ()
	{
		base.Start ();
		string pSkateBoardId = danceData.relatedSkateboards [UnityEngine.Random.Range (0, danceData.relatedSkateboards.Count)];
		//根據 previewImage Save To  UI/category/
		string pImageName=pSkateBoardId.Substring(0,14);
		// The sprite name is the id's first 14 characters, so each id must be at least that long;
		// the material uses the full id.
		skateboardImage.sprite = Resources.Load<Sprite>("UI/category/" + pImageName);
		skateboardImage.SetNativeSize ();
		
		skateboardImage.material=Resources.Load<Material>("UI/materials/"+pSkateBoardId);
	}
}
