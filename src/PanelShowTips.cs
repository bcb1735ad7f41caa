/*
 * ShowWordTips sets the text, moves it to height posY while keeping x and z, resets the countdown
 * and shows the panel. A second call while the tip is shown restarts the countdown from 1.5
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

// 文字提示：显示1.5秒（不受暂停影响）后自动隐藏
public class PanelShowTips : MonoBehaviour
{
    public Text wordText;
    private float remainTm;

    public void ShowWordTips(string word, float posY)
    {
        wordText.text = word;
        RectTransform rectTF = wordText.GetComponent<RectTransform>();
        Vector3 pos = rectTF.anchoredPosition3D;
        rectTF.anchoredPosition3D = new Vector3(pos.x, posY, pos.z);
        remainTm = 1.5f;
        gameObject.SetActive(true);
    }

    void Update()
    {
        remainTm -= Time.unscaledDeltaTime;
        if (remainTm <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
