/*
 * Flashes the listed mesh and skinned renderers count times. Each flash swaps to flashMat for 0.1
 * seconds, then back to normalMat tinted with the current color. ChangeColor picks that tint.
 * OnEnable resets the materials, the color index and the flash guard, so a flash cut short by
 * disabling doesn't block later ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MaterialFlash : MonoBehaviour
{
    public MeshRenderer[] myRender;
    public SkinnedMeshRenderer[] skinRender;
    public Material flashMat;
    public Material normalMat;
    private bool _isFlash = false;
    Color[] color = new Color[5]
    {
        Color.white,Color.red,Color.blue,Color.green,Color.magenta
    };
    int colorIndex = 0;
    void OnEnable()
    {
        _isFlash = false;
        colorIndex = 0;
        for (int i = 0; i < skinRender.Length; i++)
        {
            skinRender[i].material = normalMat;
        }
        for (int i = 0; i < myRender.Length; i++)
        {
            myRender[i].material = normalMat;
        }

    }
    public void ChangeColor()
    {
        // The int overload excludes 4, so the index is 1, 2 or 3 (red, blue or green); white
        // appears only before the first call.
        colorIndex = Random.Range(1, 4);
        for (int i = 0; i < skinRender.Length; i++)
        {
            skinRender[i].material.color = color[colorIndex];
        }
        for (int i = 0; i < myRender.Length; i++)
        {
            myRender[i].material.color = color[colorIndex];
        }
    }
    public void Flash(int count)
    {
        // A flash in progress ignores new requests, including their count.
        if (!_isFlash)
        {
            _isFlash = true;
            StartCoroutine(FlashChange(count));
        }
    }

    IEnumerator FlashChange(int count)
    {
        for (int i = 0; i < count; i++)
        {
            for (int j = 0; j < skinRender.Length; j++)
            {
                skinRender[j].material = flashMat;
            }
            for (int h = 0; h < myRender.Length; h++)
            {
                myRender[h].material = flashMat;
            }
            yield return new WaitForSeconds(0.1f);
            for (int j = 0; j < skinRender.Length; j++)
            {
                skinRender[j].material = normalMat;
                // The tint is reapplied after each swap back.
                skinRender[j].material.color = color[colorIndex];
            }
            for (int h = 0; h < myRender.Length; h++)
            {
                myRender[h].material = normalMat;
                myRender[h].material.color = color[colorIndex];
            }
            yield return new WaitForSeconds(0.01f);
        }
        _isFlash = false;
    }
}
