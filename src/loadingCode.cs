/*
 * Shows the loading backdrop and starts an async scene load; from then on, Update copies the
 * load's progress into the bar each frame.
 */
using UnityEngine;

public class loadingCode : MonoBehaviour {

    public GameObject loaderBack;
    public UIProgressBar ldr;
    float startCount = 0f;
    AsyncOperation async;
    bool isEn = false;
    void Update()
    {
        if (isEn == true)
        {
            ldr.value = async.progress;

        }
    
    }

    public void openLevel(string lvName)
    {
        
        Debug.Log("LV " + lvName);
        loaderBack.SetActive(true);
        async = Application.LoadLevelAsync(lvName);
        isEn = true;
    }
}
