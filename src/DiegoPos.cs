/*
 * Moves this object right at diegoSpeed while the shared static go flag is true, and each frame
 * copies animSpeed and go into the first child's Animator.
 */
using UnityEngine;

public class DiegoPos : MonoBehaviour
{
    public static bool go;

    Animator _animator;
    Transform pos;

    public static float diegoSpeed = 2.5f;
    public static float animSpeed = 0.8f;

    // Use this for initialization
    void Start ()
    {
        pos = GetComponent<Transform>();
        // Clears the shared flag at start, so walking and background scrolling wait until other
        // code sets go.
        go = false;

        _animator = transform.GetChild(0).GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        AnimationSpeed();

        if (go)
        {
            pos.position = Vector2.MoveTowards(pos.position, new Vector2(pos.position.x + 2, pos.position.y), Time.deltaTime * diegoSpeed);
        }
	}

    void AnimationSpeed()
    {
        _animator.speed = animSpeed;

        if (go)
        {
            _animator.SetBool("posicion", true);
        }
        else
        {
            _animator.SetBool("posicion", false);
        }
    }
}
