/*
 * Scrolls this background piece left while DiegoPos.go is set, and moves it three widths ahead
 * once the object named Di is more than one width past it.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    const float FonSize = 53.31f;

    Transform hiro;
    public float speed;
    Vector2 pos;

	// Use this for initialization
	void Start ()
    {
        hiro = GameObject.Find("Di").GetComponent<Transform>();
        pos = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
    {
        PoollFone();

        if (DiegoPos.go)
        {
            BackgrondTransform();
        }
	}

    void PoollFone()
    {
        // For example, with Di at x=60 and this piece at x=5, the gap of 55 exceeds 53.31, so the
        // piece moves to x=164.93.
        if (hiro.position.x - transform.position.x > FonSize)
        {
            transform.position = new Vector2(transform.position.x + 159.93f, transform.position.y);
        }
    }

    void BackgrondTransform()
    {
            // The target is always one unit left, so each step is Time.deltaTime times speed,
            // capped at one unit per frame.
            transform.position = Vector2.MoveTowards(transform.position, transform.position + new Vector3(-1, 0, 0), Time.deltaTime * speed);
    }
}
