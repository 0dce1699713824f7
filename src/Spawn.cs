/*
 * Launches random prefabs from random spawn points at a fixed interval while fewer than a cap are
 * tracked as active. The interval and the cap are picked from option arrays by index at Start.
 * Each object is pushed along its spawn point's up axis and spun, then destroyed after 5 seconds
 * and removed from the active list at that same moment. The spawn loop starts on enable and stops
 * on disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spawn : MonoBehaviour
{
    [SerializeField] private List<GameObject> prefabs;
    [SerializeField] private Transform[] spawnPoints;
    [SerializeField] private float minLaunchForce = 150f;
    [SerializeField] private float maxLaunchForce = 200f;
    [SerializeField] private float rotationSpeed = 360f;
    [SerializeField] private float[] spawnIntervals = new float[] { 0.5f, 1f, 1.5f };
    [SerializeField] private int spawnIntervalOption = 1;
    [SerializeField] private int[] maxActiveFruitsOptions = new int[] { 2, 4, 6 };
    [SerializeField] private int maxActiveFruitsOption = 1;

    private float spawnInterval;
    private int maxActiveFruits;
    private List<GameObject> activeFruits = new List<GameObject>();
    private Coroutine spawnCoroutine;

    void Start()
    {
        // With the default indices of 1 and 1, the interval is 1 s and the cap is 4; both indices
        // must lie within their arrays.
        spawnInterval = spawnIntervals[spawnIntervalOption];
        maxActiveFruits = maxActiveFruitsOptions[maxActiveFruitsOption];
        // OnEnable runs before Start, so the loop is usually already running here; its first pass
        // sees a cap of 0 and spawns nothing until these values are set.
        if (spawnCoroutine == null)
        {
            spawnCoroutine = StartCoroutine(SpawnFruits());
        }
    }

    private System.Collections.IEnumerator SpawnFruits()
    {
        while (true)
        {
            if (activeFruits.Count < maxActiveFruits)
            {
                // Random.Range with ints excludes the upper bound, so this gives 1 up to the
                // number of points, for example 1–3 for three points. The cap is checked once per
                // batch, so with a cap of 4, 3 active objects plus a batch of 3 can reach 6.
                int numObjectsToSpawn = Mathf.Max(1, Random.Range(1, spawnPoints.Length + 1));
                for (int i = 0; i < numObjectsToSpawn; i++)
                {
                    // Points are drawn with repetition, so a batch can reuse the same point.
                    Transform spawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
                    SpawnObjectAtPoint(spawnPoint);
                }
            }

            yield return new WaitForSeconds(spawnInterval);
        }
    }

    private void SpawnObjectAtPoint(Transform spawnPoint)
    {
        GameObject objectPrefab = prefabs[Random.Range(0, prefabs.Count)];
        GameObject spawnedObject = Instantiate(objectPrefab, spawnPoint.position, Quaternion.identity);
        activeFruits.Add(spawnedObject);

        Rigidbody rb = spawnedObject.GetComponent<Rigidbody>();
        if (rb != null)
        {
            float launchForce = Random.Range(minLaunchForce, maxLaunchForce);
            Vector3 launchDirection = spawnPoint.up;
            rb.AddForce(launchDirection * launchForce);

            // Random.Range(0, 360) is an int range, so the starting roll about z is a whole number
            // of degrees from 0 to 359.
            spawnedObject.transform.Rotate(Vector3.forward, Random.Range(0, 360));
            rb.AddTorque(Vector3.up * rotationSpeed);
        }

        // Both timers use 5 s, so the list count keeps pace with the objects that are still alive.
        Destroy(spawnedObject, 5f);
        StartCoroutine(RemoveFruitAfterDelay(spawnedObject));
    }

    private System.Collections.IEnumerator RemoveFruitAfterDelay(GameObject fruit)
    {
        yield return new WaitForSeconds(5f);
        activeFruits.Remove(fruit);
    }

    void OnEnable()
    {
        if (spawnCoroutine == null)
        {
            spawnCoroutine = StartCoroutine(SpawnFruits());
        }
    }

    void OnDisable()
    {
        if (spawnCoroutine != null)
        {
            StopCoroutine(spawnCoroutine);
            spawnCoroutine = null;
        }
        // Deactivation also stops the pending removals, so their objects are dropped here.
        activeFruits.Clear();
    }
}
