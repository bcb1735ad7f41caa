/*
 * Shows the pet bag only once the saved passed-chapter count is at least two.
 */
using UnityEngine;

public class PetBagCtl : MonoBehaviour {

    public Transform petBag;

    void OnEnable()
    {
        petBag.gameObject.SetActive(false);
        if (Data.self.savePassChapterI < 2)
        {
            return;
        }
        petBag.gameObject.SetActive(true);
    }

}
