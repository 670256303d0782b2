/*
 * Blinks the wrong-way sign by flipping every child renderer on each repeated Blink call. After
 * six flips the repeat is cancelled and all renderers are forced off, whatever state they started
 * in.
 */
using UnityEngine;

public class WrongWayDisplay : MonoBehaviour 
{
    Renderer[] renderers;

    int blinkNum;

    void Awake()
    {
        renderers = GetComponentsInChildren<Renderer>();
    }

    public void Play()
    {
        // Resetting the count lets Play restart a full six-flip sequence.
        blinkNum = 0;
        this.ReinvokeRepeating(Blink, .2f, .5f);
    }

    void Blink()
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = !renderers[i].enabled;
        }

        blinkNum++;

        if (blinkNum >= 6)
        {
            this.CancelInvoke(Blink);

            //make sure it's disabled
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].enabled = false;
            }
        }
    }
}
