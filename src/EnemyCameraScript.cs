using UnityEngine;

/// <summary>
/// Moves this object's x toward targetPosition with SmoothDamp while move is set, keeping y and z
/// from Awake; SpawnAtPosition snaps the object instead.
/// </summary>
public class EnemyCameraScript : MonoBehaviour
{
    private Vector3 oldPos;
    private Vector3 newPos;
    private float distance;
    private float counter;
    private bool move;
    private float velocity;

    private Transform thisTransform;
    private Vector3 position;
    private float targetPosition;
    private float smoothTime = 1.0f;
    private float treshold = 0.01f;

    void Awake()
    {
        thisTransform = transform;
        position = thisTransform.position;
    }
	
	void Update ()
    {
        if (move)
        {
            position.x = Mathf.SmoothDamp(position.x, targetPosition, ref velocity, smoothTime);
            thisTransform.position = position;

            // Movement ends once the speed drops below 0.01 units per second.
            if (Mathf.Abs(velocity) < treshold)
                move = false;    
         }   
	}

    public void MoveToPosition(Animator anim)
    {
        anim.SetBool("Start", true);
    }

    public void SpawnAtPosition(float pos)
    {
        // Places the object 0.4 units right of pos and cancels any smoothing.
        position.x = pos + 0.4f;
        thisTransform.position = position;
        move = false;
    }
}
