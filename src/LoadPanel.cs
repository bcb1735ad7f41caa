/*
 * Shows a loading panel while a scene loads asynchronously. OnEnable resets the bar to 0% and
 * stops the background and speech audio sources in Data.self. Either StartLoadScene overload, by
 * build index or by scene name, drives the bar: it moves 0.01 per frame toward the load
 * operation's reported progress. Once the load is done, the bar runs on to 100% and the panel
 * deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadPanel : MonoBehaviour
{
    public Text TipText;

    [TextArea(1,2)]
    public string[] TipStrings;

    public Image progaressIma;

    public Text ProgressText;

    private void OnEnable()
    {
        progaressIma.fillAmount = 0;
        ProgressText.text = "0%";
         Data.self.bgAS.Stop();
        Data.self.speakAS.Stop();
    }

    private void OnDisable()
    {
    }

    void Start()
    {

    }

    public IEnumerator StartLoadScene( int sceneI )
    {
        float DisplayProgress = 0;
        float ToProgress = 0;

        // Waiting one frame lets the reset 0% state be drawn before the load begins.
        yield return new WaitForEndOfFrame();
        AsyncOperation SceneAsyncOperation = Application.LoadLevelAsync(sceneI);

        while (!SceneAsyncOperation.isDone)
        {
            ToProgress = SceneAsyncOperation.progress;
            // The displayed value only catches up at 0.01 per frame, so the bar moves smoothly;
            // e.g. a jump in reported progress from 0 to 0.5 takes about 50 frames to show.
            while (DisplayProgress < ToProgress)
            {
                DisplayProgress += 0.01f;
                progaressIma.fillAmount = DisplayProgress;
                ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
                yield return null;
            }
            // Yields each frame even when the display has caught up, so the outer loop does not
            // spin within one frame.
            yield return null;
        }

        // Once the scene is loaded, the bar is run up to 100% before the panel hides itself.
        ToProgress = 1.0f;
        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += 0.01f;
            progaressIma.fillAmount = DisplayProgress;
            ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
            yield return null;
        }

        this.gameObject.SetActive(false);
     }

    public IEnumerator StartLoadScene(string sceneStr)
    {
        float DisplayProgress = 0;
        float ToProgress = 0;

        yield return new WaitForEndOfFrame();
        AsyncOperation SceneAsyncOperation = Application.LoadLevelAsync(sceneStr);

        while (!SceneAsyncOperation.isDone)
        {
            ToProgress = SceneAsyncOperation.progress;
            while (DisplayProgress < ToProgress)
            {
                DisplayProgress += 0.01f;
                progaressIma.fillAmount = DisplayProgress;
                ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
                yield return null;
            }
            yield return null;
        }

        // Same finish as the index overload: run the bar to 100%, then hide the panel.
        ToProgress = 1.0f;
        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += 0.01f;
            progaressIma.fillAmount = DisplayProgress;
            ProgressText.text = ((int)(progaressIma.fillAmount * 100)).ToString() + "%";
            yield return null;
        }

        this.gameObject.SetActive(false);


        TimeScale.SetTimeNormal();
    }
}
