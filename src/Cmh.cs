/*
 * While snap is set, saves a screenshot into folder every half second. Each file is named by the
 * current frame number, padded to four digits.
 */
using UnityEngine;
using System.IO;

public class Cmh : MonoBehaviour {
    public string folder = "ScreenshotFolder";
    public int frameRate = 1;
    public bool snap = false;
    private float timecheck;

    // Use this for initialization
    void Start () {
        // Creating a folder that already exists does nothing, so this is safe to repeat on every
        // start.
        Directory.CreateDirectory(folder);
    }

    // Update is called once per frame
    void Update () {
        if(snap)
        {
            timecheck += Time.deltaTime;
            if (timecheck >= 0.5f)
            {
                timecheck = 0;
                ScreenCapture.CaptureScreenshot(string.Format("{0}/{1:D04} shot.png", folder, Time.frameCount));
            }            
        }
    }
}
