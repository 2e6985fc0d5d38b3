/*
 * Level-select button whose number comes from its GameObject name. On each enable it turns grey
 * unless saved progress for the current theme marks that level unlocked. A press on an enabled
 * button dims it briefly, then asks the scene's loader to open the matching level scene.
 */
using UnityEngine;

public class levelButton : MonoBehaviour {
    public int levelNo;
    public UILabel levelLB;
    public UISprite backColor;
    bool enb = false;
    GameObject LOADER;

    Color32 orange;
    void Awake()
    {
        // The name must parse as an integer, e.g. "7" gives label "07".
        levelNo = System.Convert.ToInt16(gameObject.name);
        levelLB.text = levelNo.ToString("00");

        for (int i = 0; i != transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "Sprite")
            {
                backColor = transform.GetChild(i).GetComponent<UISprite>();
                orange = backColor.color;
            }
        }
    }

    void Start()
    {
        LOADER = GameObject.Find("LOADER");
    }

    void OnEnable()
    {
        // The key is "<theme>_<level>", e.g. theme 2, level 7 reads "2_7"; Awake has already
        // cached the sprite color that is restored here.
        if (PlayerPrefs.GetInt(PlayerPrefs.GetInt("ATM", 0).ToString() + "_" + levelNo.ToString(), 0) == 0)
        {
            enb = false;
            backColor.color = new Color32(84,84,84,255);
        
        }
        else
        {
            
            backColor.color = orange; 
            enb = true;       
        }
    }

    void OnClick() {
        onPress();
    }
    void onPress()
    {
        if (enb == true)
        {
            backColor.alpha = .5f;
            Invoke("exitPress", .25f);
          
        } 
        

       
    }
    void exitPress()
    {
        backColor.alpha = 1f;
        
        PlayerPrefs.SetInt("ALV", levelNo);
        // E.g. theme 2, level 7 opens "T2_L07".
        string newLevelName = "T" + PlayerPrefs.GetInt("ATM", 0).ToString() + "_L" + levelNo.ToString("00");
        LOADER.GetComponent<loadingCode>().openLevel(newLevelName);
    }
}
