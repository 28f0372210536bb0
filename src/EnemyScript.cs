/*
 * Drives one patrolling enemy as a string-keyed state machine held in currentAction. Update reads
 * the shared sensor and the hero's position to move the enemy through idle, walk, a timed yellow
 * suspicion phase, a red alert that sets the global gameover flag, and a knock-out sequence.
 * FixedUpdate applies walking movement. Timed phases set animationTimer and isAnimation, and when
 * the timer runs out SwitchAnim advances the state. Wall collisions, shadow triggers and renames
 * of the object ("Body", "Shadowed", "BoxCovered") feed back into detection, and resurrectEnemy
 * undoes a knock-out.
 */
using UnityEngine;

/// <summary>
/// Attach this next to a Spine SkeletonAnimation, a Rigidbody2D, a BoxCollider2D and an
/// AudioSource. Start and the other methods fetch these with GetComponent.
/// </summary>
public class EnemyScript : MonoBehaviour {

    /// <summary>
    /// Seconds the enemy stands in "stay" before it starts walking again.
    /// </summary>
    private float idleStopTime = 2f;
    private float idleTimer;
    /// <summary>
    /// Side the enemy is looking for detection: "left", "right" or "front". "front" counts the hero
    /// on either side.
    /// </summary>
    public string see;
    /// <summary>
    /// Side the next or current walk goes. stopWalk reverses it, so successive walks alternate.
    /// </summary>
    public string direction;
    /// <summary>
    /// Values used here are stay, walk, warning, backFromYellow, alert, kicking, shocked and
    /// kicked. Every branch compares these exact strings.
    /// </summary>
    public string currentAction = "stay";
    public EnemiesSensorScript sensor;
    private Spine.Unity.SkeletonAnimation enemyAnim;
    private MeshRenderer enemySprite;
    private Transform bob;

    /// <summary>
    /// World x limits of the patrol. A walk stops once it passes the end on its own side.
    /// </summary>
    public float leftEnd;
    public float rightEnd;
    /// <summary>
    /// World units per second, applied in FixedUpdate.
    /// </summary>
    public float enemySpeed = 0.6f;
    private float enemySpeedRun = 1.1f;

    /// <summary>
    /// Set by wall collisions on each side. While one is set, movement toward that side is blocked
    /// and startWalk refuses that side.
    /// </summary>
    private bool wallLeft = false;
    private bool wallRight = false;

    private bool touchBob = false;

    /// <summary>
    /// While isAnimation is true, Update counts animationTimer down in seconds and calls SwitchAnim
    /// when it reaches zero.
    /// </summary>
    private float animationTimer = 0f;
    private bool isAnimation = false;

    public AudioClip angrySound;
    public AudioClip radioSound;
    public AudioClip bodyFall;

    public MeshRenderer alertSprite;

    public Spine.Unity.SkeletonAnimation shockAnim;
    public MeshRenderer shockSprite;
    public MeshRenderer sleepSprite;

    public SpriteRenderer newWarningBack;
    public SpriteRenderer newWarningOrange;
    public Transform warningMask;
    /// <summary>
    /// Per-frame step of the warning mask's local y, worked out so the mask travels its range in
    /// the phase's duration.
    /// </summary>
    private float warningMaskSpeed;

    /// <summary>
    /// Per-frame scale change of the warning icon. Its sign flips at the pulse limits in Update.
    /// </summary>
    private float warningScaleSpeed = 0.04f;
    private float warningAngle = 0f;
    private float warningRotateSpeed = 2f;

    /// <summary>
    /// Index appended to "skin" for the Spine skin. It cycles on the G key.
    /// </summary>
    private int skinNumber = 1;

    public ComponentType enemyType;

    /// <summary>
    /// True while overlapping a trigger named "Shadow". It decides whether a knocked-out enemy is
    /// renamed "Shadowed" (removed from the sensor) or "Body".
    /// </summary>
    public bool shadowNear = false;

    private Rigidbody2D body;

    private string prevName;
    private string prevTag;
    private Vector2 prevOffset;

    /// <summary>
    /// Box instance spawned when the enemy is covered. resurrectEnemy destroys it.
    /// </summary>
    private GameObject box;

    /// <summary>
    /// Security is 1 and Guard is 2. Code compares enemyType.ToString() against these names, so
    /// renaming a member changes behaviour.
    /// </summary>
    public enum ComponentType { Security = 1, Guard };

    /// <summary>
    /// Caches components and the hero. It captures the name, tag and collider offset before
    /// anything can rename or move them.
    /// </summary>
    void Start () {
        idleTimer = idleStopTime;
        see = "front";
        enemyAnim = GetComponent<Spine.Unity.SkeletonAnimation>();
        enemySprite = enemyAnim.gameObject.GetComponent<MeshRenderer>();
        body = GetComponent<Rigidbody2D>();
        // GameObject.Find returns null if no object is named "BobHero", so this line throws in a
        // scene without the hero.
        bob = GameObject.Find("BobHero").transform;
        skinNumber = 1;
        // The starting name, tag and collider offset are kept so resurrectEnemy can undo the
        // renames, the Untagged tag and the shifted collider set on knock-out.
        prevName = name;
        prevTag = tag;
        prevOffset = GetComponent<BoxCollider2D>().offset;
    }

    void Update()
    {        
        // A speeded-up game clock halts the patrol and hides the alert every frame, except for a
        // guard that is being knocked out or already is.
        if (Time.timeScale > 1f && currentAction != "kicked" && currentAction != "kicking" && currentAction != "shocked")
        {
            alertSprite.sortingLayerName = "Default";
            alertSprite.sortingOrder = -10;
            stopWalk();
        }

        // The warning icon grows or shrinks by warningScaleSpeed every frame, and the orange layer
        // copies the back layer's scale. Because the step is per frame, not per second, the pulse
        // speed depends on the frame rate.
        newWarningBack.transform.localScale = new Vector3(newWarningBack.transform.localScale.x + warningScaleSpeed, 
                                                          newWarningBack.transform.localScale.y + warningScaleSpeed, 1f);
        newWarningOrange.transform.localScale = newWarningBack.transform.localScale;

        warningAngle = warningAngle + warningRotateSpeed;

        if (warningAngle > 10f) 
        { 
            warningRotateSpeed = warningRotateSpeed * (-1);
        }
        if (warningAngle < -10f)
        {
            warningRotateSpeed = warningRotateSpeed * (-1);
        }

        // The scale bounces between about 0.9 and 1.3. With a 0.04 step starting at 1, it reaches
        // 1.32 after 8 frames and then starts shrinking.
        if (newWarningBack.transform.localScale.x > 1.3f)
        {
            warningScaleSpeed = warningScaleSpeed * (-1);
        }

        if (newWarningBack.transform.localScale.x < 0.9f)
        {
            warningScaleSpeed = warningScaleSpeed * (-1);
        }

        // Runs once when other code renames this object "BoxCover". Renaming it "BoxCovered" stops
        // the block from repeating, removes the enemy from the sensor and hides the enemy and
        // sleep sprites behind the spawned box.
        if (name == "BoxCover")
        {
            sensor.ClearEnemy();
            name = "BoxCovered";
            transform.position = new Vector2(transform.position.x + 0.1f, transform.position.y);
            transform.position = new Vector2(transform.position.x - 0.1f, transform.position.y);
            enemySprite.sortingLayerName = "Default";
            enemySprite.sortingOrder = -10;
            sleepSprite.sortingLayerName = "Default";
            sleepSprite.sortingOrder = -10;
            // Loads the "BoxCover" prefab from a Resources folder. The next lines shift it 0.32
            // toward the side the skeleton faces: right when not flipped, left when flipped.
            box = Instantiate(Resources.Load("BoxCover"), new Vector3(transform.position.x, transform.position.y + 0.38f, 0), transform.rotation) as GameObject;
            if (!enemyAnim.skeleton.flipX)
            {
                box.transform.position = new Vector3(transform.position.x + 0.32f, transform.position.y + 0.38f, 0);
            }
            else
            {
                box.transform.position = new Vector3(transform.position.x - 0.32f, transform.position.y + 0.38f, 0);
            }
        }

        // A debug key that cycles skins. A Security enemy steps 1, 2, 3, 1 because reaching 4
        // wraps to 1, and a Guard steps 1 through 4.
        if (Input.GetKeyDown(KeyCode.G))
        {
            skinNumber++;
            if(enemyType.ToString() == "Security")
            {
                if (skinNumber >= 4) { skinNumber = 1; }
            }
            else
            {
                if (skinNumber >= 5) { skinNumber = 1; }
            }
            enemyAnim.skeleton.SetSkin("skin" + skinNumber);
        }

        // Moves the warning mask while a timed phase runs. In "warning" it climbs toward 1.18, in
        // "backFromYellow" it sinks toward 0.7, and it stops at those limits.
        if (isAnimation)
        {
            animationTimer = animationTimer - Time.deltaTime;

            if (currentAction == "warning")
            {
                if (warningMask.localPosition.y < 1.18f)
                {
                    warningMask.localPosition = new Vector3(-0.2f, warningMask.localPosition.y + warningMaskSpeed, 0);
                }
            }

            if (currentAction == "backFromYellow")
            {
                if (warningMask.localPosition.y > 0.7f)
                {
                    warningMask.localPosition = new Vector3(-0.2f, warningMask.localPosition.y - warningMaskSpeed, 0);
                }
            }

            // Expiry hands control to SwitchAnim. isAnimation is cleared first, so SwitchAnim must
            // set it again for any follow-on phase.
            if (animationTimer <= 0f)
            {
                isAnimation = false;
                SwitchAnim();
            }
        }

        // Idle countdown. After idleStopTime seconds of "stay" the timer refills and the enemy
        // walks in the current direction.
        if (currentAction == "stay")
        {
            idleTimer = idleTimer - Time.deltaTime;
            if (idleTimer <= 0f)
            {
                idleTimer = idleStopTime;
                startWalk();
            }
        }

        // A Guard catches the hero at close range without the yellow phase. The hero must be
        // within 0.7 horizontally and in the sensor, and the game must not already be over.
        if (enemyType.ToString() == "Guard" && currentAction != "kicked")
        {
            if (Mathf.Abs(bob.transform.position.x - transform.position.x) < 0.7f && sensor.bobHere
                  && GlobalGameSettings.SharedInstance.gameover == false)
            {
                // It counts only if the guard faces the hero's side or the hero is within 0.2,
                // close enough to be caught from any facing. "front" matches only through the 0.2
                // rule.
                if ((see == "left" && bob.transform.position.x < transform.position.x) || (see == "right" && bob.transform.position.x > transform.position.x)
                      || (Mathf.Abs(bob.transform.position.x - transform.position.x) < 0.2f))
                {
                    if (!GlobalGameSettings.SharedInstance.skin3ArmyKickOff && !bob.GetComponent<BobScript>().bobFinish && !bob.GetComponent<BobScript>().isBusy
                             && currentAction != "shocked" && currentAction != "kicking")
                    {
                        // Clearing the hero's kick flag here stops the knock-out check later in
                        // this frame from also knocking out the guard that just raised the alert.
                        bob.GetComponent<BobScript>().bobKick = false;
                        stopWalk();
                        currentAction = "alert";
                        enemyAnim.AnimationName = "anim_warning_red";
                        GlobalGameSettings.SharedInstance.gameover = true;
                        GetComponent<AudioSource>().PlayOneShot(radioSound);
                        if (bob.transform.position.x < transform.position.x)
                        {
                            direction = "left";
                            enemyAnim.skeleton.FlipX = true;                           
                        }
                        else
                        {
                            direction = "right";
                            enemyAnim.skeleton.FlipX = false;                            
                        }
                        newWarningBack.sortingLayerName = "Default";
                        newWarningBack.sortingOrder = -10;
                        newWarningOrange.sortingLayerName = "Default";
                        newWarningOrange.sortingOrder = -10; 
                        alertSprite.sortingLayerName = "screens";
                        alertSprite.sortingOrder = 2;
                    }
                }
            }
        }

        // Suspicion starts only from walk or stay, and only at normal time scale. Any other state,
        // including an ongoing warning, is left alone.
        if (sensor.bobHere || checkAnotherEnemy())
        {
            if (currentAction == "walk" || currentAction == "stay")
            {
                // An enemy facing "front", which is idle after resetAction, notices the hero on
                // either side. A walking enemy notices only on the side it walks toward.
                if(Time.timeScale == 1f)
                {
                    if (bob.transform.position.x < transform.position.x && see == "left")
                    {

                        startWarning();
                    }
                    else if (bob.transform.position.x > transform.position.x && see == "right")
                    {
                        startWarning();
                    }
                    else if (see == "front")
                    {
                        startWarning();
                    }
                }
            }
        }

        // Re-entering view while the suspicion meter drains resumes it from its current height
        // instead of restarting, using the same facing rules.
        if (sensor.bobHere && currentAction == "backFromYellow")
        {
            if (bob.transform.position.x < transform.position.x && see == "left")
            {

                backToWarning();
            }
            else if (bob.transform.position.x > transform.position.x && see == "right")
            {
                backToWarning();
            }
            else if (see == "front")
            {
                backToWarning();
            }
        }

        // Patrol bounds. stopWalk reverses direction, so after the idle pause the enemy heads back
        // toward the other end.
        if (currentAction == "walk")
        {
            if (transform.position.x < leftEnd && direction == "left")
            {
                stopWalk();
            }
            else if (transform.position.x > rightEnd && direction == "right")
            {
                stopWalk();
            }
        }

        // Knock-out checks run only at normal time scale, with the hero in the sensor and the
        // enemy not already going down. Each consumes the hero's flag so one press affects one
        // enemy.
        if (currentAction != "kicked" && currentAction != "kicking" && sensor.bobHere && Time.timeScale == 1f)
        {
            if (bob.GetComponent<BobScript>().bobKick)
            { 
                if (Mathf.Abs(bob.transform.position.x - transform.position.x) < 0.7f)
                {                    
                    bob.GetComponent<BobScript>().bobKick = false;
                    if (GlobalGameSettings.SharedInstance.gameover == false)
                    {
                        kickOff("fist");
                    }
                }
            }
            // The shock needs the "Enemies" tag, which kickOff replaces with "Untagged". That
            // makes a shocked enemy ineligible for another shock until resurrectEnemy restores the
            // tag.
            if (tag == "Enemies" && currentAction != "kicked" && currentAction != "kicking" && sensor.bobHere && bob.GetComponent<BobScript>().bobShocker
                                 && bob.GetComponent<BobScript>().checkGuardPosition(transform.position))
            {
                // Passes the horizontal gap to the hero before the shock is consumed.
                bob.GetComponent<BobScript>().setEnemyDistance(Mathf.Abs(transform.position.x - bob.position.x));
                bob.GetComponent<BobScript>().bobShocker = false;
                if (GlobalGameSettings.SharedInstance.gameover == false)
                {
                    kickOff("shock");                    
                }
            }
        }

        //Вышли из зоны видимости, развернулись
        if (!sensor.bobHere && !checkAnotherEnemy() && currentAction == "warning")
        {
            currentAction = "backFromYellow";
            if(enemyType.ToString() == "Security")
            {
                enemyAnim.AnimationName = "anim_attention_out";
                animationTimer = 1.6f;
                isAnimation = true;
            }
            else
            {
                enemyAnim.AnimationName = "anim_attention_out";
                animationTimer = 1.9f;
                isAnimation = true;
            }
            // The drain step spreads the mask's distance above 0.7 over the out animation.
            // Example: y 1.0, timer 1.6 and deltaTime 0.02 give 0.3 / 80, or 0.00375 per frame.
            warningMaskSpeed = Mathf.Abs(0.7f - warningMask.localPosition.y) / (animationTimer / Time.deltaTime);
        }
    }

	/// <summary>
	/// Moves a walking enemy at enemySpeed. It also hides the alert marker in the "alert" state
	/// when time runs faster than normal.
	/// </summary>
	void FixedUpdate () {

        if (currentAction == "alert" && Time.timeScale > 1f)
        {
            stopWalk();
            alertSprite.sortingLayerName = "Default";
            alertSprite.sortingOrder = -10;
        }

        // A wall flag blocks movement only toward its own side. Walking away from a touching wall
        // still works.
        if (currentAction == "walk")
        {
            if (!wallRight && direction == "right")
            {
                transform.position = new Vector2(transform.position.x + enemySpeed * Time.deltaTime, transform.position.y);
            }
            if (!wallLeft && direction == "left")
            {
                transform.position = new Vector2(transform.position.x - enemySpeed * Time.deltaTime, transform.position.y);
            }
        }
    }

    /// <summary>
    /// Begins a walk in the stored direction and faces the skeleton that way: FlipX true means
    /// left. If a wall already blocks that side, it drops straight back to "stay".
    /// </summary>
    void startWalk()
    {
        currentAction = "walk";
        enemyAnim.AnimationName = "anim_walk_side";
        // While walking, detection faces the walk direction.
        see = direction;
        if (direction == "left")
        {
            enemyAnim.skeleton.FlipX = true;
           
            // Stopping the AudioSource here cancels any clip still playing. direction is not
            // reversed on this path, so later walks keep choosing the blocked side until the wall
            // flag clears.
            if (wallLeft)
            {
                GetComponent<AudioSource>().Stop();
                currentAction = "stay";
                resetAction();
            }
        }
        else
        {
            enemyAnim.skeleton.FlipX = false;
            
            if (wallRight)
            {
                GetComponent<AudioSource>().Stop();
                currentAction = "stay";
                resetAction();
            }
        }        
    }

    /// <summary>
    /// Puts the enemy into "stay" with a random idle animation, resets detection facing to "front"
    /// and reverses direction for the next walk. Callers that need another state overwrite
    /// currentAction afterwards.
    /// </summary>
    void stopWalk()
    {       
        currentAction = "stay";
        if(enemyType.ToString() == "Security")
        {
            // Range(0.1, 0.9) exceeds 0.45 on 0.45 of its 0.8 span, so the first idle plays about
            // 56% of the time.
            if (UnityEngine.Random.Range(0.1f, 0.9f) > 0.45f)
            {
                enemyAnim.AnimationName = "anim_idle_stay";
            }
            else
            {
                enemyAnim.AnimationName = "anim_idle_stay2";
            }
        }
        else
        {
            if (UnityEngine.Random.Range(0.1f, 0.9f) > 0.45f)
            {
                enemyAnim.AnimationName = "anim_idle";
            }
            else
            {
                enemyAnim.AnimationName = "anim_idle_action";
            }
        }
        resetAction();

        // Any value other than "left", including null before the first walk, becomes "left".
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
    /// Starts the yellow suspicion phase. The enemy turns toward the hero, the meter mask resets to
    /// the bottom, the pulsing icons appear and a one-shot timer runs the reaction window.
    /// </summary>
    void startWarning()
    {
        if (bob.transform.position.x < transform.position.x)
        {
            direction = "left";
            enemyAnim.skeleton.FlipX = true;
        }
        else
        {
            direction = "right";
            enemyAnim.skeleton.FlipX = false;
        }

        // Non-looping so the attention clip plays once across the timed window. SwitchAnim turns
        // looping back on.
        enemyAnim.loop = false;
        currentAction = "warning";
        enemyAnim.AnimationName = "anim_attention_yellow";
        if (GlobalGameSettings.SharedInstance.skin4SpyTimeReaction)
        {
            // With the reaction setting on, a coefficient of 0.5 gives 1.5 + 0.75 = 2.25 seconds
            // before the hero is spotted.
            animationTimer = 1.5f + 1.5f * GlobalGameSettings.SharedInstance.timeReactionCoef;
        }
        else
        {
            animationTimer = 1.5f;
        }


        warningMask.localPosition = new Vector3(-0.2f, 0.7f, 0);
        // The mask must rise 0.48, from 0.7 to 1.18, over animationTimer / deltaTime frames. At
        // 1.5 seconds and deltaTime 0.02, that is 75 frames of 0.0064 each.
        warningMaskSpeed = 0.48f / (animationTimer / Time.deltaTime);

        isAnimation = true;
        // Shows the pulsing warning icons above the game layers. The orange layer draws over the
        // back layer.
        newWarningBack.sortingLayerName = "screens";
        newWarningBack.sortingOrder = 5;
        newWarningOrange.sortingLayerName = "screens";
        newWarningOrange.sortingOrder = 6;

        GetComponent<AudioSource>().PlayOneShot(angrySound);
    }

    /// <summary>
    /// Resumes suspicion from a partly drained meter. It keeps the enemy's facing and the mask
    /// position, unlike startWarning.
    /// </summary>
    void backToWarning()
    {
        enemyAnim.loop = false;
        currentAction = "warning";
        enemyAnim.AnimationName = "anim_attention_yellow";
        // Percentage of the mask's rise still left. Example: y at 0.94 gives 0.24 × 100 / 0.48 =
        // 50, so a 1.5-second reaction becomes 0.75 seconds.
        float walkedDistance = (1.18f - warningMask.localPosition.y) * 100 / 0.48f;
        if (GlobalGameSettings.SharedInstance.skin4SpyTimeReaction)
        {
            animationTimer = 1.5f + 1.5f * GlobalGameSettings.SharedInstance.timeReactionCoef;
        }
        else
        {
            animationTimer = 1.5f;
        }
        // The mask climbs at startWarning's step again, which covers what is left of its travel in
        // the same share of the reaction time.
        warningMaskSpeed = 0.48f / (animationTimer / Time.deltaTime);
        // Scales the reaction time by the remaining percentage, so resuming suspicion finishes
        // when the mask reaches the top instead of starting over.
        animationTimer = walkedDistance * animationTimer / 100f;
        isAnimation = true;
        GetComponent<AudioSource>().PlayOneShot(angrySound);
    }

    /// <summary>
    /// "front" makes detection ignore which side the hero is on.
    /// </summary>
    void resetAction()
    {
        see = "front";
    }    

    /// <summary>
    /// Touching a shadow during the fall renames the enemy "Shadowed" and removes it from the
    /// sensor, which covers an enemy that falls into shadow mid-knock-out.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Shadow")
        {
            if (currentAction == "kicking")
            {
                name = "Shadowed";
                sensor.ClearEnemy();
            }
            shadowNear = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Shadow")
        {
            shadowNear = false;
        }
    }

    /// <summary>
    /// A wall is recognised only by the object name "wall". Its x relative to the enemy decides
    /// which side's flag is set, and stopWalk then reverses direction away from it.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "wall")
        {
            if (collision.gameObject.transform.position.x < transform.position.x)
            {
                wallLeft = true;
                stopWalk();
            }
        }
        if (collision.gameObject.name == "wall")
        {
            if (collision.gameObject.transform.position.x > transform.position.x)
            {
                wallRight = true;
                stopWalk();
            }
        }
    }

    /// <summary>
    /// Clears the matching side flag. Side is judged by position at exit, so the wall's x must stay
    /// on the same side.
    /// </summary>
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.name == "wall")
        {
            if (collision.gameObject.transform.position.x < transform.position.x)
            {
                wallLeft = false;
            }
        }
        if (collision.gameObject.name == "wall")
        {
            if (collision.gameObject.transform.position.x > transform.position.x)
            {
                wallRight = false;
            }
        }
    }

    /// <summary>
    /// Starts a knock-out. how is "fist" or anything else, and only a Security enemy hit by fist
    /// skips the shock stage. Timed phases then lead through SwitchAnim to "kicked".
    /// </summary>
    void kickOff(string how = "fist")
    {   
        // The hero is told the name and tag before this method renames and untags the object.
        bob.GetComponent<BobScript>().interactWithEnemy(name, tag);
        stopWalk();
        currentAction = "kicking";
        // Untagged removes the enemy from the shock check in Update and from anything else that
        // looks for the "Enemies" tag.
        gameObject.tag = "Untagged";

        newWarningBack.sortingLayerName = "Default";
        newWarningBack.sortingOrder = -10;
        newWarningOrange.sortingLayerName = "Default";
        newWarningOrange.sortingOrder = -10;
        if (enemyType.ToString() == "Security")
        {
            if (how == "fist")
            {
                enemyAnim.AnimationName = "anim_disable";
                animationTimer = 0.6f;
                GetComponent<AudioSource>().PlayOneShot(bodyFall);
                // Shifts the collider 0.3 toward the facing side to fit the body lying on the
                // ground. resurrectEnemy restores the saved offset.
                if (!enemyAnim.skeleton.flipX)
                {
                    gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0.3f, 0.5f);
                }
                else
                {
                    gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(-0.3f, 0.5f);
                }
                // "Shadowed" also clears the enemy from the sensor, hiding it from others. "Body"
                // leaves it detectable, and either name makes checkAnotherEnemy on this enemy
                // return false.
                if (shadowNear)
                {
                    name = "Shadowed";
                    sensor.ClearEnemy();
                }
                else
                {
                    name = "Body";
                }
                sensor.ClearEnemyWalk();
            }
            else
            {
                // The shock effect is flipped opposite to the enemy's skeleton.
                if (enemyAnim.skeleton.flipX)
                {
                    shockAnim.skeleton.flipX = false;
                }
                else
                {
                    shockAnim.skeleton.flipX = true;
                }
                shockSprite.sortingLayerName = "foreground";
                alertSprite.sortingOrder = 0;
                enemySprite.sortingLayerName = "Default";
                enemySprite.sortingOrder = -10;
                alertSprite.sortingLayerName = "Default";
                alertSprite.sortingOrder = -10;

                // The shock stage lasts 0.6 seconds. SwitchAnim then plays the 0.5-second fall as
                // "kicking" before settling into "kicked".
                currentAction = "shocked";
                animationTimer = 0.6f;
            }
        }
        else
        {
            if(enemyAnim.skeleton.flipX)
            {
                shockAnim.skeleton.flipX = false;
            }
            else
            {
                shockAnim.skeleton.flipX = true;
            }
            shockSprite.sortingLayerName = "foreground";
            alertSprite.sortingOrder = 0;
            enemySprite.sortingLayerName = "Default";
            enemySprite.sortingOrder = -10;
            alertSprite.sortingLayerName = "Default";
            alertSprite.sortingOrder = -10;

            currentAction = "shocked";
            animationTimer = 0.6f;
        }
       
        isAnimation = true;
        // The mask is hidden here; resurrectEnemy turns it back on.
        warningMask.gameObject.SetActive(false);        
    }

    /// <summary>
    /// Brings a knocked-out or covered enemy back to idle. It restores the name, tag and collider
    /// offset saved in Start, shows the mask and standing sprite, and hides the sleep marker.
    /// </summary>
    public void resurrectEnemy()
    {
        // Checked before the name is restored below, since afterwards "BoxCovered" would no longer
        // match.
        if(name == "BoxCovered")
        {
            Destroy(box);
        }
        currentAction = "stay";
        if(enemyType.ToString() == "Security")
        {
            enemyAnim.AnimationName = "anim_idle_stay";
        }
        else
        {
            enemyAnim.AnimationName = "anim_idle";
        }
        enemyAnim.loop = true;
        resetAction();
        tag = prevTag;
        name = prevName;
        GetComponent<BoxCollider2D>().offset = prevOffset;
        warningMask.gameObject.SetActive(true);
        enemySprite.sortingLayerName = "objects";
        enemySprite.sortingOrder = 0;
        sleepSprite.sortingLayerName = "Default";
        sleepSprite.sortingOrder = -10;
        // Clears the sensor's other-enemy flag so the revived enemy does not react to a stale
        // report at once.
        sensor.enemyHere = false;
    }

    /// <summary>
    /// Called when a timed phase ends and advances the state. backFromYellow and backFromWarning go
    /// to idle, warning becomes alert if someone is still seen, shocked becomes the fall, and the
    /// fall becomes "kicked".
    /// </summary>
    void SwitchAnim()
    {
        if (currentAction == "backFromYellow")
        {
            currentAction = "stay";
            if(enemyType.ToString() == "Security")
            {
                enemyAnim.AnimationName = "anim_idle_stay";
            }
            else
            {
                enemyAnim.AnimationName = "anim_idle";
            }           
            enemyAnim.loop = true;

            newWarningBack.sortingLayerName = "Default";
            newWarningBack.sortingOrder = -10;
            newWarningOrange.sortingLayerName = "Default";
            newWarningOrange.sortingOrder = -10;
        }
        else if (currentAction == "backFromWarning")
        {
            // Only the idle animation is set here. Looping and the warning icons are left as they
            // are.
            currentAction = "stay";
            if (enemyType.ToString() == "Security")
            {
                enemyAnim.AnimationName = "anim_idle_stay";
            }
            else
            {
                enemyAnim.AnimationName = "anim_idle";
            }
        }
        else if (currentAction == "warning")
        {
            // If neither the hero nor another enemy is seen, the state stays "warning" with no
            // timer. Update's exit check then turns it into backFromYellow.
            enemyAnim.loop = true;
            if (sensor.bobHere || checkAnotherEnemy())
            {                
                currentAction = "alert";
                enemyAnim.AnimationName = "anim_warning_red";
                GlobalGameSettings.SharedInstance.gameover = true;
                GetComponent<AudioSource>().PlayOneShot(radioSound);
                newWarningBack.sortingLayerName = "Default";
                newWarningBack.sortingOrder = -10;
                newWarningOrange.sortingLayerName = "Default";
                newWarningOrange.sortingOrder = -10;
                alertSprite.sortingLayerName = "screens";
                alertSprite.sortingOrder = 2;
            }
        }
        else if (currentAction == "kicking")
        {
            // The final knocked-out state. The enemy stays here, ignored by detection and
            // knock-out checks, until resurrectEnemy runs.
            currentAction = "kicked";

            newWarningBack.sortingLayerName = "Default";
            newWarningBack.sortingOrder = -10;
            newWarningOrange.sortingLayerName = "Default";
            newWarningOrange.sortingOrder = -10;
            alertSprite.sortingLayerName = "Default";
            alertSprite.sortingOrder = -10;

            // Places the sleep marker 0.45 toward the side the skeleton faces, over the fallen
            // head.
            if (!enemyAnim.skeleton.flipX)
            {
                
                sleepSprite.transform.localPosition = new Vector3(0.45f, sleepSprite.transform.localPosition.y, 0f);
            }
            else
            {
                sleepSprite.transform.localPosition = new Vector3(-0.45f, sleepSprite.transform.localPosition.y, 0f);
            }

            sleepSprite.sortingLayerName = "objects";
            sleepSprite.sortingOrder = 2;
            if (enemyType.ToString() == "Security")
            {
                enemyAnim.AnimationName = "anim_disabled";
            }
            else
            {
                enemyAnim.AnimationName = "anim_deactivated";
            }
            
            enemySprite.sortingLayerName = "objects";
            enemySprite.sortingOrder = 0;            
        }
        else if (currentAction == "shocked")
        {
            // Second stage of a shock: it plays the fall and sets up the same collider shift and
            // naming as a fist knock-out, then runs 0.5 seconds as "kicking".
            currentAction = "kicking";
            if (enemyType.ToString() == "Security")
            {
                enemyAnim.AnimationName = "anim_disable";
            }
            else
            {
                enemyAnim.AnimationName = "anim_deactivate";
            }
            animationTimer = 0.5f;
            isAnimation = true;
            shockSprite.sortingLayerName = "Default";
            alertSprite.sortingLayerName = "Default";
            alertSprite.sortingOrder = -10;
            enemySprite.sortingLayerName = "foreground";
            enemySprite.sortingOrder = 0;
            GetComponent<AudioSource>().PlayOneShot(bodyFall);
            if (!enemyAnim.skeleton.flipX)
            {
                gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0.3f, 0.5f);
            }
            else
            {
                gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(-0.3f, 0.5f);
            }
            if (shadowNear)
            {
                name = "Shadowed";
                sensor.ClearEnemy();
            }
            else
            {
                name = "Body";
            }
            sensor.ClearEnemyWalk();
        }
    }

    /// <summary>
    /// True when the sensor reports another enemy and this enemy is not knocked out or hidden. Its
    /// own name being "Body", "BoxCovered" or "Shadowed" suppresses the reaction.
    /// </summary>
    bool checkAnotherEnemy()
    {
        if(sensor.enemyHere && name != "Body" && name != "BoxCovered" && name != "Shadowed")
        {
            return true;
        }
        return false;
    }

}
