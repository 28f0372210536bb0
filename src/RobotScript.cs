/*
 * Drives one robot enemy as a string-keyed state machine. It idles, patrols between leftEnd and
 * rightEnd, and when the hero enters its sensor on the facing side it raises a warning that fills
 * over 1.2 s and then becomes a standing alert. If the hero leaves the sensor, the warning drains
 * or the alert clears, and a kick switches the robot off after 0.2 s. Update runs the timers, the
 * icon pulse and the mask motion and picks transitions, while FixedUpdate only moves the walk.
 * Sprites are shown and hidden by moving them between sorting layers.
 */
using UnityEngine;

using Spine.Unity;

public class RobotScript : MonoBehaviour
{
    SkeletonAnimation robotAnim;
    public float idleStopTime = 2.0f;
    /// <summary>
    /// Values used are stay, walk, warning, backFromYellow, palert, kicked and off.
    /// </summary>
    public string currentAction = "stay";
    float idleTimer;
    public string see;
    public string direction;
    public EnemiesSensorScript sensor;
    float robotSpeed = 0.6f;
    Transform bob;
    MeshRenderer robotSprite;
    public float leftEnd;
    public float rightEnd;

    /// <summary>
    /// Delay between the turn-off animation and the final off state.
    /// </summary>
    float kickStopTime = 0.2f;
    float kickTimer;
    float warningStopTime = 1.2f;
    float warningTimer;
    public AudioClip angrySound;
    public AudioClip alertSound;
    public AudioClip outSound;
    /// <summary>
    /// Added to the warning icons' scale every frame, not per second; its sign flips at the bounds
    /// to make the icons pulse.
    /// </summary>
    float warningScaleSpeed = 0.04f;
    /// <summary>
    /// Per-frame step of the warning mask, worked out from the frame time when a warning starts or
    /// drains.
    /// </summary>
    float warningMaskSpeed;
    float warningRotateSpeed = 2.0f;
    float warningAngle;
    public MeshRenderer alertSprite;
    public MeshRenderer sleepSprite;
    public SpriteRenderer newWarningBack;
    public SpriteRenderer newWarningOrange;
    public Transform warningMask;

    // Use this for initialization
    void Start ()
    {
        robotAnim = GetComponent<SkeletonAnimation>();
        robotSprite = robotAnim.gameObject.GetComponent<MeshRenderer>();
        idleTimer = idleStopTime;
        warningTimer = warningStopTime;
        bob = GameObject.Find("BobHero").transform;
        kickTimer = kickStopTime;        
    }
    
    // Update is called once per frame
    void Update ()
    {
        // The pulse runs in every state, even while the icons are hidden. Scale moves 0.04 per
        // frame and turns back once it passes 1.3 or drops under 0.9, so 1.28 goes to 1.32, flips,
        // and returns to 1.28.
        newWarningBack.transform.localScale = new Vector3(newWarningBack.transform.localScale.x + warningScaleSpeed, newWarningBack.transform.localScale.y + warningScaleSpeed, 1);
        newWarningOrange.transform.localScale = newWarningBack.transform.localScale;

        if (newWarningBack.transform.localScale.x > 1.3f) warningScaleSpeed *= -1;
        if (newWarningBack.transform.localScale.x < 0.9f) warningScaleSpeed *= -1;

        if (currentAction == "stay")
        {
            idleTimer -= Time.deltaTime;

            if (idleTimer <= 0)
            {
                idleTimer = idleStopTime;
                startWalk();
            }
        }

        // Draining: the mask slides down toward 0.7 until warningTimer, reset to 1.2 s on entry,
        // runs out; warningEnd then chooses palert or stay by whether the hero is sensed.
        if (currentAction == "backFromYellow")
        {
            warningTimer -= Time.deltaTime;

            if (warningMask.localPosition.y > 0.7f)
                warningMask.localPosition = new Vector3(-0.2f, warningMask.localPosition.y - warningMaskSpeed, 0);

            if (warningTimer <= 0)
            {
                warningTimer = warningStopTime;
                warningEnd();
            }
        }

        // Filling: startWarning puts the mask at 0.7 with a step of 0.48 × deltaTime / 1.2, so at
        // 60 fps it rises about 0.0067 per frame and reaches 1.18 after 72 frames, as the 1.2 s
        // timer ends.
        if (currentAction == "warning")
        {
            warningTimer -= Time.deltaTime;

            if (warningMask.localPosition.y < 1.18f)
                warningMask.localPosition = new Vector3(-0.2f, warningMask.localPosition.y + warningMaskSpeed, 0);

            if (warningTimer <= 0)
            {
                warningTimer = warningStopTime;
                warningEnd();
            }
        }

        if (currentAction == "kicked")
        {
            kickTimer -= Time.deltaTime;

            if (kickTimer <= 0)
            {
                kickTimer = kickStopTime;
                setOff();
            }
        }

        if (currentAction == "walk")
        {
            // Arrival is a window of 0.05 on either side of each end. At 0.6 units/s and a 0.02 s
            // fixed step, the robot moves 0.012 per step, so it cannot jump across the 0.1-wide
            // window.
            if (Mathf.Abs(transform.position.x - leftEnd) < 0.05f && direction == "left")
            {
                stopWalk();
            }
            else if (Mathf.Abs(transform.position.x - rightEnd) < 0.05f && direction == "right")
            {
                stopWalk();
            }
        }

        // Only a walking robot notices the hero, and only on the side it looks at; an idle robot
        // looks front, and this check has no front case.
        if (sensor.bobHere && currentAction == "walk")
        {
            if (bob.transform.position.x < transform.position.x && see == "left")
            {
                startWarning();
            }
            else if (bob.transform.position.x > transform.position.x && see == "right")
            {
                startWarning();
            }
        }

        // An alert lasts as long as the hero stays sensed.
        if(!sensor.bobHere && currentAction == "palert")
        {
            warningEnd();
        }
        

        // Unlike the mummy, a kick works at any distance while the hero is inside the sensor. A
        // switched-off robot stays off.
        if (currentAction != "kicked" && currentAction != "off" && sensor.bobHere &&  bob.GetComponent<BobScript>().bobKick)
            kickOff();   
        
        //warning backFromYellow    

        if (sensor.bobHere && currentAction == "backFromYellow")
        {
            if (bob.transform.position.x < transform.position.x && see == "left")
            {
                startWarning();
            }
            else if (bob.transform.position.x > transform.position.x && see == "right")
            {
                startWarning();
            }
        }

        // Losing the hero mid-warning starts the drain. This check comes after the warning
        // countdown, so that frame's time was already spent. The step spreads the distance from
        // the mask's y to 0.48 over 1.2 s at the current frame time.
        if (!sensor.bobHere && currentAction == "warning")
        {
            warningTimer = warningStopTime;
            currentAction = "backFromYellow";
            warningMaskSpeed = Mathf.Abs(0.48f - warningMask.localPosition.y) / (warningStopTime / Time.deltaTime);
        }
               
    }

    /// <summary>
    /// Time.deltaTime is the fixed step here, so the walk covers 0.6 units per second of game time.
    /// </summary>
    void FixedUpdate ()
    {

        if (currentAction == "walk")
        {
            if (direction == "right")
            {
                transform.position = new Vector2(transform.position.x + robotSpeed * Time.deltaTime, transform.position.y);
            }

            if (direction == "left")
            {
                transform.position = new Vector2(transform.position.x - robotSpeed * Time.deltaTime, transform.position.y);
            }
        }

    }    

    /// <summary>
    /// Looks in the walking direction, with FlipX true facing left.
    /// </summary>
    void startWalk()
    {
        currentAction = "walk";
        see = direction;

        if(direction == "left")
        {
            robotAnim.skeleton.FlipX = true;
        }
        else
        {
            robotAnim.skeleton.FlipX = false;
        }

        robotAnim.AnimationName = "robot_move_side";
    }

    /// <summary>
    /// Reverses direction so patrols alternate; see becomes front, which the walking check never
    /// matches.
    /// </summary>
    void stopWalk()
    {
        currentAction = "stay";
        see = "front";
        robotAnim.AnimationName = "robot_idle_front";

        if (direction == "left")
        {
            direction = "right";
        }
        else
        {
            direction = "left";
        }
    }

    /// <summary>
    /// Draws the two warning icons on the screens layer, orange above back, and starts the mask
    /// fill from 0.7.
    /// </summary>
    void startWarning()
    {
        
        warningMask.localPosition = new Vector3(-0.2f, 0.7f, 0);
        warningMaskSpeed = 0.48f / (warningStopTime / Time.deltaTime);
        GetComponent<AudioSource>().PlayOneShot(angrySound);
        currentAction = "warning";

        newWarningBack.sortingLayerName = "screens";
        newWarningBack.sortingOrder = 5;

        newWarningOrange.sortingLayerName = "screens";
        newWarningOrange.sortingOrder = 6;
    }

    /// <summary>
    /// If the hero is sensed, the warning becomes the alert: the icons are hidden, the alert sprite
    /// is shown and the alert sound plays. Otherwise every sprite goes back to Default at order -10
    /// and the robot idles.
    /// </summary>
    void warningEnd()
    {
        if (sensor.bobHere)
        {
            newWarningBack.sortingLayerName = "Default";
            newWarningBack.sortingOrder = -10;

            newWarningOrange.sortingLayerName = "Default";
            newWarningOrange.sortingOrder = -10;

            alertSprite.sortingLayerName = "screens";
            alertSprite.sortingOrder = 2;
            currentAction = "palert";
            GetComponent<AudioSource>().PlayOneShot(alertSound);
        }
        else
        {
            currentAction = "stay";
            newWarningBack.sortingLayerName = "Default";
            newWarningBack.sortingOrder = -10;

            newWarningOrange.sortingLayerName = "Default";
            newWarningOrange.sortingOrder = -10;
            alertSprite.sortingLayerName = "Default";
            alertSprite.sortingOrder = -10;
        }

    }

    /// <summary>
    /// Clears bobKick so one kick acts once, and hides every warning and alert sprite. The sleep
    /// sprite is placed 0.2 units toward the side given by the skeleton's flip, and the mask object
    /// is deactivated; nothing in this class turns it back on.
    /// </summary>
    void kickOff()
    {
        bob.GetComponent<BobScript>().bobKick = false;
        stopWalk();
        currentAction = "kicked";
        gameObject.tag = "Untagged";
        robotAnim.AnimationName = "robot_turn_off";
        newWarningBack.sortingLayerName = "Default";
        newWarningBack.sortingOrder = -10;

        newWarningOrange.sortingLayerName = "Default";
        newWarningOrange.sortingOrder = -10;

        alertSprite.sortingLayerName = "Default";
        alertSprite.sortingOrder = -10;
        robotSprite.sortingLayerName = "objects";
        robotSprite.sortingOrder = 0;

        if (!robotAnim.skeleton.flipX)
        {
            sleepSprite.transform.localPosition = new Vector3(0.2f, sleepSprite.transform.localPosition.y, 0);
        }
        else
        {
            sleepSprite.transform.localPosition = new Vector3(-0.2f, sleepSprite.transform.localPosition.y, 0);
        }
        sleepSprite.sortingLayerName = "objects";
        sleepSprite.sortingOrder = 2;

        GetComponent<AudioSource>().PlayOneShot(outSound);

        warningMask.gameObject.SetActive(false);
    }

    /// <summary>
    /// Final state, reached 0.2 s after kickOff.
    /// </summary>
    void setOff()
    {
        currentAction = "off";
        robotAnim.AnimationName = "robot_off";
    }
}
