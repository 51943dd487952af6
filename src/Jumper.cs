/*
 * Moves a Rigidbody up and down along its own up axis in endless cycles of jumpCD seconds, with
 * optional spin. A coroutine runs each cycle and starts a new one when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jumper : MonoBehaviour
{
    [SerializeField]
    float jumpCD;
    [SerializeField]
    float jumpDist;
    [SerializeField]
    bool useRandomRotation;
    
    float currentJumpCD;

    Rigidbody rb;

    void Start() {
        rb = GetComponent<Rigidbody>();
        StartCoroutine(cr_jumping());
    }

    IEnumerator cr_jumping() {
        var origPos = transform;
        float stepDist = jumpDist;
        float maxTimer = jumpCD;
        float timer = maxTimer;
        while (timer >= 0) {
            yield return null;
            timer -= Time.deltaTime;
            // The factor (timer minus half of maxTimer) is positive in the first half and negative
            // in the second. With jumpCD 2, the body climbs while timer is above 1 and then sinks
            // by about the same amount.
            rb.MovePosition(transform.position + transform.up * (timer - maxTimer / 2f) * stepDist * Time.deltaTime);
            if (useRandomRotation) {
                // Adds to the current rotation: one full turn a cycle.
                rb.MoveRotation(transform.rotation * Quaternion.Euler(360f / maxTimer * Time.deltaTime, 0f, 0f));
            }
        }
        StartCoroutine(cr_jumping());
    }
}
