/*
 * Switches a weapon's effect child objects, grouped into material and particle effects. Disabling
 * the component hides both groups, so the next enable starts with none showing.
 */
using UnityEngine;

public class WeaponEffects : MonoBehaviour {

    public Transform[] MaterialEffects;
    public Transform[] ParticleEffects;
    /// <summary>
    /// Leaves particle effects as they are.
    /// </summary>
    public void ShowMaterialEffects(bool IsShow)
    {
        for (int i = 0; i < MaterialEffects.Length; i++)
        {
            MaterialEffects[i].gameObject.SetActive(IsShow);
        }
    }

    public void ShowAllEffects(bool IsShow)
    {
        for (int i = 0; i < MaterialEffects.Length; i++)
        {
            MaterialEffects[i].gameObject.SetActive(IsShow);
        }
        for (int i = 0; i < ParticleEffects.Length; i++)
        {
            ParticleEffects[i].gameObject.SetActive(IsShow);
        }
    }

    void OnDisable()
    {
        ShowAllEffects(false);
    }
}
