/*
 * The strength text is refreshed from Data.self.saveStrength on enable and again every frame, so
 * an outside call to updateStrengthTotal only updates it sooner.
 */
using UnityEngine;
using UnityEngine.UI;

// 顶部栏：体力显示
public class TopComponent : MonoBehaviour
{
    public static TopComponent self;
    public Text strengthText;

    void Awake()
    {
        self = this;
    }

    void OnEnable()
    {
        updateStrengthTotal();
    }

    void Update()
    {
        updateStrengthTotal();
    }

    public void updateStrengthTotal()
    {
        strengthText.text = Data.self.saveStrength.ToString();
    }
}
