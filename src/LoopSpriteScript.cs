/*
 * Cycles an Image through allSprite, switching every delai seconds and wrapping back to the first
 * sprite.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoopSpriteScript : MonoBehaviour
{
    public float delai = 0.3f;
    public Sprite[] allSprite;
    public Image reference;

    private int p ;

	void Start ()
    {
        StartCoroutine(ChangeImage());
    }
	
	void Update ()
    {
		
	}

    /// <summary>
    /// Each run shows one sprite and then restarts itself after the wait. With 3 sprites the order
    /// is 0, 1, 2, 0, ...
    /// </summary>
    IEnumerator ChangeImage()
    {
        reference.sprite = allSprite[p];
        p++;

        if(p >= allSprite.Length)
        {
            p = 0;
        }

        yield return new WaitForSeconds(delai);

        StartCoroutine(ChangeImage());
    }
}
