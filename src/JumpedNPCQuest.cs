/*
 * Makes an NPC hop repeatedly. Its NavMeshAgent is switched off, and each Jump pushes the
 * Rigidbody upward and schedules the next jump.
 */
using UnityEngine;

public class JumpedNPCQuest : MonoBehaviour {

    public float timeBeforeJump = 2f;
    public float deltaTime = .5f;

    public float jumpVelocity = 30f;

    Rigidbody rigidbody;

    private void Awake() {
        rigidbody = GetComponent<Rigidbody>();
        GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
    }

    private void Start() {
        SetNewJump();
    }

    void Jump() {
        if (rigidbody != null) {
            rigidbody.AddForce(Vector3.up * jumpVelocity);
        }
        SetNewJump();
    }

    void SetNewJump() {
        // The delay is drawn between timeBeforeJump minus and plus deltaTime, so 1.5 to 2.5
        // seconds with the defaults.
        Invoke("Jump", UnityEngine.Random.Range(timeBeforeJump - deltaTime, timeBeforeJump + deltaTime));
    }
}
