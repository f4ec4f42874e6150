/*
 * Sets the current clip on layer 0 to play once and destroys this object 0.3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectPlatform : MonoBehaviour
{

    Animator _anim;

	// Use this for initialization
	void Start () {
        _anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        // Called every frame, so a new coroutine starts each frame until the object is destroyed.
        StartCoroutine(Fade());
        
	}

    IEnumerator Fade()
    {
        AnimatorClipInfo[] infos = _anim.GetCurrentAnimatorClipInfo(0);
        infos[0].clip.wrapMode = WrapMode.Once;

        yield return new WaitForSeconds(0.3f);
        Destroy(gameObject);
    }
}
