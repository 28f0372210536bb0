/*
 * Drives a two-part digit readout and a digit-group animation. Start binds four digit renderers:
 * adc1-adc4 plus dots when isAlertBar is set, otherwise wdc1-wdc4. showSeconds and showMSeconds
 * then swap sprites into those renderers, while ShowAlarmBar, HideAlarmBar and resetAlarmBar
 * switch their alpha and the tick sound. setScaleSpeedDigits starts a per-frame sequence in
 * Update, keyed by the digitsStatus string, that grows the AlarmDigits transform, shrinks it back
 * and then slides it toward endPoint. The public methods dereference renderers that Start looks
 * up, so Start has to run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlarmCounterScript : MonoBehaviour {
    /// <summary>
    /// Indices 0-9 are the sprites for digit values, and index 10 is what adc4 shows when the tens
    /// digit is zero, so the list needs at least eleven entries.
    /// </summary>
    public List<Sprite> digits = new List<Sprite>();
    private SpriteRenderer adc1;
    private SpriteRenderer adc2;
    private SpriteRenderer adc3;
    private SpriteRenderer adc4;
    private SpriteRenderer dots;

    public bool isAlertBar;

    private float digitsSpeed;
    private float digitsScaleSpeed = 0.01f;
    private float deltaColor = 1.0f;
    private float showSpeed = 0.02f;

    /// <summary>
    /// Per-frame movement steps. Start doubles them on high-resolution screens, but the move phases
    /// overwrite them with values computed from the distance left.
    /// </summary>
    float deltaX = 0.2f;
    float deltaY = 0.2f;

    /// <summary>
    /// Update compares this against "scaleUp", "scaleDown", "move" and "stop", and an empty value
    /// matches none of them. The checks run one after another in the same frame, so a block that
    /// changes the state lets the next block act in that same frame.
    /// </summary>
    string digitsStatus = string.Empty;
    private Transform alarmDigits;
    private Vector3 endPoint;

    float rastX;
    float rastY;

    public AudioClip clockTick;

    // Use this for initialization
    private void Start() {



        if (isAlertBar) {
            adc1 = GameObject.Find("adc1").GetComponent<SpriteRenderer>();
            adc2 = GameObject.Find("adc2").GetComponent<SpriteRenderer>();
            adc3 = GameObject.Find("adc3").GetComponent<SpriteRenderer>();
            adc4 = GameObject.Find("adc4").GetComponent<SpriteRenderer>();
            dots = GameObject.Find("dots").GetComponent<SpriteRenderer>();
        }
        else {
            // dots is only looked up for the alert bar; on the warning bar it stays null, so
            // dots.color is only set for the alert bar.
            adc1 = GameObject.Find("wdc1").GetComponent<SpriteRenderer>();
            adc2 = GameObject.Find("wdc2").GetComponent<SpriteRenderer>();
            adc3 = GameObject.Find("wdc3").GetComponent<SpriteRenderer>();
            adc4 = GameObject.Find("wdc4").GetComponent<SpriteRenderer>();
        }


        if (isAlertBar) {
            HideAlarmBar();
        }

        alarmDigits = GameObject.Find("AlarmDigits").transform;
        // World position that the move phase steers AlarmDigits toward.
        endPoint = new Vector3(0.47f,3.55f,0);

        if (GlobalGameSettings.SharedInstance.hiResScreen) {
            deltaX *= 2;
            deltaY *= 2;
        }
    }

    private bool timerOn = false;
    public void setScaleSpeedDigits(float sec) {

        // Resetting position and scale makes every call replay the animation from the same
        // starting pose.
        alarmDigits.localPosition = new Vector3(-0.52f, -3.0f, 0);
        alarmDigits.localScale = new Vector3(0.1f, 0.1f, 1);

        digitsScaleSpeed = 0.1f;
        deltaColor = 1.5f;

        digitsStatus = "scaleUp";
    }

    private bool startMove = false;
    private bool moveStarted = false;
    // Update is called once per frame
    void Update () {


        if (digitsStatus== "scaleUp") {
            // With the step of 0.1 set by setScaleSpeedDigits, the scale climbs from 0.1 past 4.2
            // in about 42 frames. The digits drift left by 0.024 per frame during that time.
            alarmDigits.localScale = new Vector3(alarmDigits.localScale.x + digitsScaleSpeed, alarmDigits.localScale.y + digitsScaleSpeed, 1);
            alarmDigits.position = new Vector3(alarmDigits.position.x - 0.0240f, alarmDigits.position.y, alarmDigits.position.z);
            if (alarmDigits.localScale.x > 4.2f) {
                digitsStatus = "scaleDown";
            }
        }

        if (digitsStatus == "scaleDown") {
            alarmDigits.localScale = new Vector3(alarmDigits.localScale.x - digitsScaleSpeed, alarmDigits.localScale.y - digitsScaleSpeed, 1);
             alarmDigits.position = new Vector3(alarmDigits.position.x + 0.024f, alarmDigits.position.y, alarmDigits.position.z);
            if (alarmDigits.localScale.x < 1.1f) {
                digitsStatus = "move";
                // Each step covers 2.5% of the distance measured here, so reaching the target
                // takes about 40 frames. The sign flips make both steps point toward endPoint.
                rastX = Mathf.Abs(endPoint.x - alarmDigits.position.x);
                rastY = Mathf.Abs(endPoint.y - alarmDigits.position.y);
                deltaX = rastX * 0.025f;
                deltaY = rastY * 0.025f;
                if (endPoint.x<alarmDigits.position.x) {                   
                    deltaX *= -1;                    
                }
                if (endPoint.y < alarmDigits.position.y) {
                    deltaY *= -1;                    
                }
            }
        }

        if (digitsStatus == "move") {
            alarmDigits.position = new Vector3(alarmDigits.position.x + deltaX, alarmDigits.position.y + deltaY, alarmDigits.position.z);
            // Both axes must come within 0.02 of endPoint. The transform then snaps to a fixed
            // local position, not to endPoint itself.
            if (Mathf.Abs(alarmDigits.position.x - endPoint.x) < 0.02f) {
                if (Mathf.Abs(alarmDigits.position.y - endPoint.y) < 0.02f) {
                    alarmDigits.localPosition = new Vector3(-0.010f, 0.01f, 0);
                    digitsStatus = "stop";
                }
            }
        }


        if (timerOn) {
            if (startMove) {
                alarmDigits.position = new Vector3(alarmDigits.position.x + deltaX, alarmDigits.position.y + deltaY, alarmDigits.position.z);
                if (Mathf.Abs(alarmDigits.position.x - endPoint.x) < 0.01f) {
                    if (Mathf.Abs(alarmDigits.position.y - endPoint.y) < 0.01f) {
                        startMove = false;
                    }
                }
            }
            if (alarmDigits.localScale.x < 1.1f) {
                timerOn = false;
            }
            // deltaColor counts down by digitsScaleSpeed each frame. The first time it reaches
            // zero, a single movement toward endPoint is planned in the same way as in the "move"
            // phase, and moveStarted keeps it from being planned again.
            deltaColor -= digitsScaleSpeed;
            if (deltaColor <= 0) {
                if (!moveStarted) {
                    moveStarted = true;
                    startMove = true;
                    rastX = Mathf.Abs(endPoint.x - alarmDigits.position.x);
                    rastY = Mathf.Abs(endPoint.y - alarmDigits.position.y);
                    deltaX = rastX * 0.025f;
                    deltaY = rastY * 0.025f;
                    if (endPoint.x < alarmDigits.position.x) {
                        deltaX *= -1;
                    }
                    if (endPoint.y < alarmDigits.position.y) {
                        deltaY *= -1;
                    }

                }
            }

            if (!moveStarted) {
                // Until that movement is planned, the digits drift up and to the right a little
                // each frame.
                alarmDigits.position = new Vector3(alarmDigits.position.x + 0.005f, alarmDigits.position.y + 0.010f, alarmDigits.position.z);
            }
        }




    }


    public void ShowAlarmBar() {
        if (isAlertBar) {
            // For the alert bar, alarmBar is moved into place, and both it and this object's
            // renderer become opaque.
            GameObject.Find("alarmBar").transform.localPosition = new Vector3(0, 3.58f, 0);
            GameObject.Find("alarmBar").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
        adc1.color = new Color(1, 1, 1, 1);
        adc2.color = new Color(1, 1, 1, 1);
        adc3.color = new Color(1, 1, 1, 1);
        adc4.color = new Color(1, 1, 1, 1);
        if (isAlertBar) dots.color = new Color(1, 1, 1, 1);

        // This needs an AudioSource on the same object, and the clip is reassigned before every
        // Play.
        gameObject.GetComponent<AudioSource>().clip = clockTick;
        gameObject.GetComponent<AudioSource>().Play();
    }

    public void HideAlarmBar() {
        if (isAlertBar) {
            GameObject.Find("alarmBar").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }

            adc1.color = new Color(1, 1, 1, 0);
            adc2.color = new Color(1, 1, 1, 0);
            adc3.color = new Color(1, 1, 1, 0);
            adc4.color = new Color(1, 1, 1, 0);
            if (isAlertBar) dots.color = new Color(1, 1, 1, 0);

        gameObject.GetComponent<AudioSource>().Stop();
        // Clearing the status stops the animation in Update at whatever scale and position it has
        // reached.
        digitsStatus = string.Empty;
    }


    public void resetAlarmBar() {
        if (isAlertBar) {
            // Unlike HideAlarmBar, this leaves the renderer found as alarmBar untouched.
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }
        adc1.color = new Color(1, 1, 1, 0);
        adc2.color = new Color(1, 1, 1, 0);
        adc3.color = new Color(1, 1, 1, 0);
        adc4.color = new Color(1, 1, 1, 0);
        if (isAlertBar) dots.color = new Color(1, 1, 1, 0);

        gameObject.GetComponent<AudioSource>().Stop();
        digitsStatus = string.Empty;        
    }

  

    public void showSeconds(int sec) {
        int  ms,ds;
        // For example, 37 gives ds 3 and ms 7, so adc4 shows digits[3] and adc3 shows digits[7].
        // An input of 5 gives ds 0, so adc4 shows digits[10]. Values of 100 or more produce a tens
        // index of 10 or above.
        ds = sec / 10;
        ms = sec - ds*10;

        if (ds>0) {
            adc4.sprite = digits[ds];
        }
        else {
            adc4.sprite = digits[10];
        }
        adc3.sprite = digits[ms];
    }

    public void showMSeconds(int mSec) {
        // A negative value leaves both sprites as they were. For example, 42 puts digits[4] in
        // adc2 and digits[2] in adc1.
        if (mSec >= 0) {
            int m1 = mSec / 10;
            int m2 = mSec - m1 * 10;
            adc2.sprite = digits[m1];
            adc1.sprite = digits[m2];
        }
    }

}
