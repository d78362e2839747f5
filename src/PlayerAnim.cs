/*
 * Swaps its SpriteRenderer between three assigned sprites on request.
 */
using UnityEngine;

public class PlayerAnim : MonoBehaviour {

    public Sprite anim1;
    public Sprite anim2;
    public Sprite anim3;

    private SpriteRenderer spriterenderer;
	// Use this for initialization
	void Start () {
        // Assigned in Start, so the setAnim methods need Start to have run first.
        spriterenderer = transform.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void setAnim1() {
        spriterenderer.sprite = anim1;
    }
    public void setAnim2()
    {
        spriterenderer.sprite = anim2;
    }
    public void setAnim3()
    {
        spriterenderer.sprite = anim3;
    }
}
