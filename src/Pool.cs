using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses hidden clones of prefabs instead of making new ones.
/// </summary>
public class Pool : MonoBehaviour
{
    // Seconds a spawn stays shown when SetSpawn is asked to hide it again.
    public float autoHideTm = 2f;

    Dictionary<GameObject, List<GameObject>> clones = new Dictionary<GameObject, List<GameObject>>();

    public GameObject SetSpawn(GameObject obj, Vector3 pos, Quaternion rot, Transform parent = null, bool isAutoHide = false)
    {
        List<GameObject> list;
        if (!clones.TryGetValue(obj, out list))
        {
            list = new List<GameObject>();
            clones.Add(obj, list);
        }
        // Clones destroyed with their scene compare equal to null and are skipped.
        GameObject go = list.Find(c => c != null && !c.activeSelf);
        if (go == null)
        {
            go = Instantiate(obj, pos, rot);
            list.Add(go);
        }
        go.transform.SetParent(parent);
        go.transform.position = pos;
        go.transform.rotation = rot;
        go.SetActive(true);
        if (isAutoHide)
        {
            StartCoroutine(AutoHide(go));
        }
        return go;
    }

    IEnumerator AutoHide(GameObject go)
    {
        yield return new WaitForSeconds(autoHideTm);
        if (go != null)
        {
            go.SetActive(false);
        }
    }

    public void SetHideAll()
    {
        foreach (List<GameObject> list in clones.Values)
        {
            foreach (GameObject go in list)
            {
                if (go != null)
                {
                    go.SetActive(false);
                }
            }
        }
    }
}
