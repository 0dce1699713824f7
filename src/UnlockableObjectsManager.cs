/*
 * Each Show method activates one unlocked object before hiding its normal counterpart, for the
 * AK47, the map and the item; repeating a call leaves the same state, and both references of a
 * pair must be set or SetActive throws.
 */
using UnityEngine;

/// <summary>
/// Swaps each normal object for its unlocked version when UnlockManager grants it.
/// </summary>
public class UnlockableObjectsManager : MonoBehaviour
{
    [SerializeField] private GameObject normalAK47;
    [SerializeField] private GameObject goldenAK47;
    [SerializeField] private GameObject normalMap;
    [SerializeField] private GameObject pvzMap;
    [SerializeField] private GameObject normalObject;
    [SerializeField] private GameObject item1;

    public void ShowAK47()
    {
        goldenAK47.SetActive(true);
        normalAK47.SetActive(false);
    }

    public void ShowPVZ()
    {
        pvzMap.SetActive(true);
        normalMap.SetActive(false);
    }

    public void ShowItem1()
    {
        item1.SetActive(true);
        normalObject.SetActive(false);
    }
}
