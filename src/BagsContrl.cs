/*
 * Shows the ThTF bag entry only while Data.self.saveBuyThLib is false, and the CzTF entry only
 * while Data.self.saveBuyCzLib is false, re-checking both flags each time the object is enabled.
 */
using UnityEngine;

public class BagsContrl : MonoBehaviour
{
    public Transform CzTF;
    public Transform ThTF;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        SetBagShow();
    }
  
    public void SetBagShow()
    {
        // Both entries are hidden first, so each ends up visible only if its own flag is still
        // false.
        ThTF.gameObject.SetActive(false);
        CzTF.gameObject.SetActive(false);

        if ( !Data.self.saveBuyThLib)
        {
            ThTF.gameObject.SetActive(true);
        }

        if (!Data.self.saveBuyCzLib)
        {
            CzTF.gameObject.SetActive(true);
        }
    }

}
