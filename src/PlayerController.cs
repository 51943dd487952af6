using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mission scene's player (tagged "Player"): walks on the Horizontal and Vertical axes, jumps
/// on Jump and attacks on Fire1.
/// </summary>
public class PlayerController : MonoBehaviour {

    public System.Action OnJump;

    public float speed = 4;
    public float jumpForce = 300;
    public float attackRange = 2;

    private Rigidbody rigidbody;

    private void Awake() {
        rigidbody = GetComponent<Rigidbody>();
    }

    private void Update() {
        // Moves on x and z only; the height is left to the jump and gravity.
        Vector3 move = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        rigidbody.MovePosition(transform.position + move * speed * Time.deltaTime);

        if (Input.GetButtonDown("Jump")) {
            Jump();
        }
        if (Input.GetButtonDown("Fire1")) {
            Attack();
        }
    }

    private void Jump() {
        AudioManager.instance.PlayPlayerJump();
        rigidbody.AddForce(Vector3.up * jumpForce);
        if (OnJump != null) {
            OnJump();
        }
    }

    /// <summary>
    /// Hits each ICanHited within attackRange once, even when it has several colliders in reach.
    /// </summary>
    private void Attack() {
        AudioManager.instance.PlayAttackSound();
        List<ICanHited> hited = new List<ICanHited>();
        foreach (Collider collider in Physics.OverlapSphere(transform.position, attackRange)) {
            ICanHited target = collider.GetComponentInParent<ICanHited>();
            if (target != null && !hited.Contains(target)) {
                hited.Add(target);
                target.GetHit();
            }
        }
    }
}
