/*
 * Every frame, sets this object's world position and rotation to match the serialized target's, so
 * it moves and turns with it.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour
{
    [SerializeField] private Transform target;
    private Transform thisTransform;
    private void Awake()
    {
        thisTransform = transform;
    }
    void Update()
    {
        // Only position and rotation are copied; this object's scale is left as it is.
        thisTransform.position = target.position;
        thisTransform.rotation = target.rotation;
        
    }
}
