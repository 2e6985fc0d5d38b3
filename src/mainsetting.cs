/*
 * Keeps the main menu's settings popups and steering size choice in step with PlayerPrefs. Awake
 * shows each saved index and the saved size. Each Select method looks up the index of the chosen
 * item and saves it. Update applies the saved quality level in any frame where the current level
 * differs.
 */
using UnityEngine;

public class mainsetting : MonoBehaviour
{
	[Header("Direksiyon")]
	public UISprite big;

	public UISprite medium;

	public UISprite small;

	[Header("Quality Setting")]
	public UIPopupList qualityPopup;

	public UIPopupList rtsPopup;

	[Header("Controls")]
	public UIPopupList controlStyle;

	public UIPopupList controlSelect;

	/// <summary>
	/// Counts calls to SelectQuality; the first two calls only increase it.
	/// </summary>
	private int onstartAA;

	private void Awake()
	{
		// Each saved index must lie within its popup's item list, or the lookup throws. All four
		// keys default to the first item.
		int savedIndex = PlayerPrefs.GetInt("QUALITY", 0);
		this.qualityPopup.value = this.qualityPopup.items[savedIndex];
		savedIndex = PlayerPrefs.GetInt("RTS", 0);
		this.rtsPopup.value = this.rtsPopup.items[savedIndex];
		savedIndex = PlayerPrefs.GetInt("ANCHOR", 0);
		this.controlStyle.value = this.controlStyle.items[savedIndex];
		savedIndex = PlayerPrefs.GetInt("CONTROL", 0);
		this.controlSelect.value = this.controlSelect.items[savedIndex];
		// WSIZE defaults to 2, the medium size. A stored value outside 1 to 3 leaves the sprites
		// unchanged.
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
	/// Linear search for the chosen item; if no item matches, nothing is saved.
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

	public void SelectRTS()
	{
		int i = 0;
		int count = this.rtsPopup.items.Count;
		while (i != count)
		{
			if (this.rtsPopup.items[i] == this.rtsPopup.value)
			{
				PlayerPrefs.SetInt("RTS", i);
				break;
			}
			i++;
		}
	}

	public void SelectQuality()
	{
		// From the third call on, the index is saved. Indices 0 to 2 also set AA_APPLY and reload
		// scene 0. A higher index is only saved, and Update applies it.
		if (this.onstartAA != 2)
		{
			this.onstartAA++;
			return;
		}
		int i = 0;
		int count = this.qualityPopup.items.Count;
		while (i != count)
		{
			if (this.qualityPopup.items[i] == this.qualityPopup.value)
			{
				PlayerPrefs.SetInt("QUALITY", i);
				if (i == 0)
				{
					PlayerPrefs.SetInt("AA_APPLY", 1);
					Application.LoadLevel(0);
				}
				else if (i == 1)
				{
					PlayerPrefs.SetInt("AA_APPLY", 1);
					Application.LoadLevel(0);
				}
				else if (i == 2)
				{
					PlayerPrefs.SetInt("AA_APPLY", 1);
					Application.LoadLevel(0);
				}
				Debug.Log("QUALITY " + QualitySettings.GetQualityLevel());
				break;
			}
			i++;
		}
	}

	/// <summary>
	/// Compares the current quality level with the saved one and sets it whenever they differ.
	/// </summary>
	private void Update()
	{
		int quality = PlayerPrefs.GetInt("QUALITY", 0);
		if (QualitySettings.GetQualityLevel() != quality)
		{
			QualitySettings.SetQualityLevel(quality);
		}
	}

	/// <summary>
	/// Shows the chosen size at full alpha and dims the other two to half.
	/// </summary>
	public void clickSize1()
	{
		this.small.alpha = 1f;
		this.medium.alpha = 0.5f;
		this.big.alpha = 0.5f;
		PlayerPrefs.SetInt("WSIZE", 1);
	}

	public void clickSize2()
	{
		this.small.alpha = 0.5f;
		this.medium.alpha = 1f;
		this.big.alpha = 0.5f;
		PlayerPrefs.SetInt("WSIZE", 2);
	}

	public void clickSize3()
	{
		this.small.alpha = 0.5f;
		this.medium.alpha = 0.5f;
		this.big.alpha = 1f;
		PlayerPrefs.SetInt("WSIZE", 3);
	}
}
