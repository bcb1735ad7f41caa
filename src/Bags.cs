/*
 * Starts with both bundle buttons hidden, then, once savePassChapterI reaches 2, shows each button
 * whose purchase flag (saveSuperbigBag or savePetBag) is still unset.
 */
using UnityEngine;

public class Bags : MonoBehaviour
{
    public Transform sgbtnTF;
    public Transform petbtnTF;
    private void OnEnable()
    {
        HideAll();
        if (Data.self.savePassChapterI < 2)
        {
            return;
        }
        showBtn();

    }
    public void showBtn()
    {
        if (!Data.self.saveSuperbigBag)
        {
            sgbtnTF.gameObject.SetActive(true);
        }
        if (!Data.self.savePetBag)
        {
            petbtnTF.gameObject.SetActive(true);
        }
    }



    private void HideAll()
    {
        sgbtnTF.gameObject.SetActive(false);
        petbtnTF.gameObject.SetActive(false);
    }
}
