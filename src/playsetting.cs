/*
 * Restores the saved steering size and popup choices when a level starts, and writes each later
 * choice back under the same keys as the main menu settings. Sound choices also take effect at
 * once through levelControl and the kept music object, and the car colour is applied to its
 * material and saved for materialColorMemory.
 */
using UnityEngine;

/// <summary>
/// In-level settings panel: steering size, control choices, sound effects, music and car paint colour.
/// </summary>
public class playsetting : MonoBehaviour
{
	[Header("Menu item")]
	public levelControl LevelManager;

	[Header("Car Body Material")]
	public Material carBody;

	[Header("Direksiyon items")]
	public UILabel small;

	public UILabel medium;

	public UILabel big;

	public UISprite smallSprite;

	public UISprite mediumSprite;

	public UISprite bigSprite;

	[Header("Comboboxes")]
	public UIPopupList controlStyle;

	public UIPopupList controlSelect;

	public UIPopupList sfx;

	public UIPopupList music;

	private void Awake()
	{
		// Replaces any inspector reference with the object named LevelManager, which must exist
		// and carry a levelControl component.
		this.LevelManager = GameObject.Find("LevelManager").GetComponent<levelControl>();
	}

	private void Start()
	{
		// Indices are read in Start, after every Awake has run, and must lie within each popup's
		// items. All four keys default to the first item.
		int savedIndex = PlayerPrefs.GetInt("ANCHOR", 0);
		this.controlStyle.value = this.controlStyle.items[savedIndex];
		savedIndex = PlayerPrefs.GetInt("CONTROL", 0);
		this.controlSelect.value = this.controlSelect.items[savedIndex];
		savedIndex = PlayerPrefs.GetInt("SFX", 0);
		this.sfx.value = this.sfx.items[savedIndex];
		savedIndex = PlayerPrefs.GetInt("MUSIC", 0);
		this.music.value = this.music.items[savedIndex];
		// WSIZE defaults to 2. Values outside 1 to 3 leave the labels and sprites unchanged.
		savedIndex = PlayerPrefs.GetInt("WSIZE", 2);
		if (savedIndex == 1)
		{
			this.clickSize1();
		}
		else if (savedIndex == 2)
		{
			this.clickSize2();
		}
		else if (savedIndex == 3)
		{
			this.clickSize3();
		}
	}

	/// <summary>
	/// The chosen size gets a yellow label and full alpha; the other two get white labels and half
	/// alpha.
	/// </summary>
	public void clickSize1()
	{
		this.small.color = Color.yellow;
		this.medium.color = Color.white;
		this.big.color = Color.white;
		this.smallSprite.alpha = 1f;
		this.mediumSprite.alpha = 0.5f;
		this.bigSprite.alpha = 0.5f;
		PlayerPrefs.SetInt("WSIZE", 1);
	}

	public void clickSize2()
	{
		this.small.color = Color.white;
		this.medium.color = Color.yellow;
		this.big.color = Color.white;
		this.smallSprite.alpha = 0.5f;
		this.mediumSprite.alpha = 1f;
		this.bigSprite.alpha = 0.5f;
		PlayerPrefs.SetInt("WSIZE", 2);
	}

	public void clickSize3()
	{
		this.small.color = Color.white;
		this.medium.color = Color.white;
		this.big.color = Color.yellow;
		this.smallSprite.alpha = 0.5f;
		this.mediumSprite.alpha = 0.5f;
		this.bigSprite.alpha = 1f;
		PlayerPrefs.SetInt("WSIZE", 3);
	}

	/// <summary>
	/// Finds the position of the chosen item and saves it; if nothing matches, nothing changes.
	/// </summary>
	public void SelectControlSelect()
	{
		int i = 0;
		int count = this.controlSelect.items.Count;
		while (i != count)
		{
			if (this.controlSelect.items[i] == this.controlSelect.value)
			{
				PlayerPrefs.SetInt("CONTROL", i);
				Debug.Log(this.controlSelect.value);
				break;
			}
			i++;
		}
	}

	public void SelectControlStyle()
	{
		int i = 0;
		int count = this.controlStyle.items.Count;
		while (i != count)
		{
			if (this.controlStyle.items[i] == this.controlStyle.value)
			{
				PlayerPrefs.SetInt("ANCHOR", i);
				break;
			}
			i++;
		}
	}

	public void SelectSFX()
	{
		int i = 0;
		int count = this.sfx.items.Count;
		while (i != count)
		{
			if (this.sfx.items[i] == this.sfx.value)
			{
				PlayerPrefs.SetInt("SFX", i);
				// Index 0 turns sound effects on, and any other index turns them off.
				if (i == 0)
				{
					this.LevelManager.SfxON();
				}
				else
				{
					this.LevelManager.SfxOFF();
				}
				break;
			}
			i++;
		}
	}

	/// <summary>
	/// Saves the choice and mutes the kept DontDestroySound object for any index but 0.
	/// </summary>
	public void SelectMUSIC()
	{
		int i = 0;
		int count = this.music.items.Count;
		while (i != count)
		{
			if (this.music.items[i] == this.music.value)
			{
				PlayerPrefs.SetInt("MUSIC", i);
				// A DontDestroySound object with an AudioSource must exist when this runs.
				GameObject.Find("DontDestroySound").GetComponent<AudioSource>().mute = i != 0;
				break;
			}
			i++;
		}
	}

	/// <summary>
	/// Only red, green and blue are saved, under the material's name. Alpha is applied here but not
	/// stored, and materialColorMemory restores it as 255.
	/// </summary>
	public void _SetCarColor(Color32 newColor)
	{
		this.carBody.SetColor("_Color", newColor);
		PlayerPrefs.SetInt(this.carBody.name + "_R", newColor.r);
		PlayerPrefs.SetInt(this.carBody.name + "_G", newColor.g);
		PlayerPrefs.SetInt(this.carBody.name + "_B", newColor.b);
	}
}
