using UnityEngine;

/// <summary>
/// Use to randomize an animator start time, when there are multiple instances of the same animation
/// Typical use: previewing many windows, to avoid all starting their animations at the same time.
/// </summary>
public class AnimatorStartTimeRandomizer : MonoBehaviour
{
    [SerializeField] private string stateName;
    private Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void OnEnable()
    {
        //randomize start time of the given state
        anim.Play(stateName, -1, Random.Range(0f, 1f));

        // This includes this object's own transform, so the root is mirrored too.
        var children = GetComponentsInChildren<Transform>();
        foreach (var child in children)
        {
            var theScale = child.transform.localScale;
            // The integer range excludes 2, so each child flips with even odds, applied to its
            // current scale.
            theScale.x *= Random.Range(0, 2) == 1 ? 1 : -1;
            child.transform.localScale = theScale;
        }


    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
