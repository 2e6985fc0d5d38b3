/*
 * Fetches a remote text record and, when its first field enables it, downloads the named image
 * into the banner and shows the panel. Clicking then logs an analytics event and opens the link.
 * Start runs as a coroutine, so clicks before the fetch finishes find the flag still "0" and do
 * nothing.
 */
using UnityEngine;
using System.Collections;

public class inBanner : MonoBehaviour {
    public UITexture bannerTexture;
    public GameObject bannerPanel;
    string bannerName;

    string linkURL;
    string imageURL;

    string en = "0";
    IEnumerator Start()
    {
        string url = "http://www.bannerhost.example/cd4/cd4_banner.txt";
        WWW www = new WWW(url);
        yield return www;

        // On a failed request nothing changes: the panel keeps its scene state and clicks stay
        // disabled.
        if (string.IsNullOrEmpty(www.error))
        {
            // Fields are '*'-separated: flag, banner name, image URL, link URL.
            string[] parseData = www.text.Split('*');
             en = parseData[0] ;
            
            if (parseData[0] == "1")// விளம்பரத்ைத காட்டு
            {
                bannerName = parseData[1];
                imageURL = parseData[2];
                linkURL = parseData[3];
                WWW img = new WWW(imageURL);
                yield return img;

                bannerTexture.mainTexture = img.texture;
                bannerTexture.width = img.texture.width;
                bannerTexture.height = img.texture.height;
                bannerPanel.SetActive(true);
            
            }
            else
            {
              
                bannerPanel.SetActive(false); // விளம்பரத்ைத மைறை முடீ..டா....
            }
        
        }
    }

    void OnClick()
    {
        if (en == "1")
        {
            GoogleAnalytics.Client.SendEventHit("In Banner",bannerName, "Click", 0, false);
            Application.OpenURL(linkURL);
            
        
        }
    }
}
