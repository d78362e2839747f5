/*
 * Hides the coin on its first collision by setting its sprite alpha to zero; the object itself
 * stays in the scene.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public SpriteRenderer sprite;

    private void OnCollisionEnter2D(Collision2D coll)
    {
        sprite.color = new Color(1f, 1f, 1f, 0f);
    }
}
