/*
 * Shows a waiting panel until this object stops moving, then hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PreparingMap : MonoBehaviour
{
    public GameObject waitingPanel;

    void Start()
    {
        StartCoroutine(CheckVelocity());
    }

    IEnumerator CheckVelocity()
    {
        waitingPanel.SetActive(true);

        // Samples the position every 0.1 seconds and stops once two samples match exactly.
        while (true)
        {
            var lastPos = transform.position;
            yield return new WaitForSeconds(0.1f);
            var newPos = transform.position;

            if (lastPos == newPos)
            {
                waitingPanel.SetActive(false);
                break;
            }
        }
    }
}
