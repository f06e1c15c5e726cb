/*
 * Plays the bird's Stand animation at half scale, then stops it once waitTime has counted down.
 * Because Start calls init, the field's initial 4 is replaced by 1 second.
 */
using UnityEngine;

public class bird_ctrl : pvz_monobase
{
    public delegate void OpenActivityDialog();
    public OpenActivityDialog OpenDialog;
    public SmoothMoves.BoneAnimation activtyBird;

    private bool hasStopFly = false;
    private float waitTime = 4;

    void Start()
    {
        init();
    }

    public void init()
    {
        waitTime = 1;
        hasStopFly = false;
        activtyBird.Play("Stand");
        transform.localScale = new Vector3(0.5f, 0.5f, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (!hasStopFly)
        {
            if (waitTime > 0)
            {
                waitTime -= Time.deltaTime;
            }
            else
            {
                hasStopFly = true;
                activtyBird.Stop();
            }
        }
    }
}
