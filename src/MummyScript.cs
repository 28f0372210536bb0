/*
 * Drives one mummy enemy as a string-keyed state machine. It idles, patrols between leftEnd and
 * rightEnd, and gets angry when the hero enters its sensor on the side it faces; from there it
 * runs, catches the hero, or is kicked out for a while. Update advances the timers and picks
 * transitions, FixedUpdate moves the transform for walk, run and attack, and wall collisions stop
 * a walk. Timed animations share one countdown: a method sets animationTimer and isAnimation, and
 * when the countdown runs out SwitchAnim chooses the next state from currentAction.
 */
using UnityEngine;

using Spine.Unity;


public class MummyScript : MonoBehaviour {
    float idleStopTime = 2.0f;
    /// <summary>
    /// Values used are stay, walk, warning, run, attack, attack_ground, kicked and backFromKick,
    /// compared as plain strings, so a misspelt value matches no branch.
    /// </summary>
    public string currentAction = "stay";
    float idleTimer;
    /// <summary>
    /// Side the mummy looks at: left, right or front. Front makes every facing check accept the
    /// hero on either side.
    /// </summary>
    public string see;
    /// <summary>
    /// Side the next walk, run or attack moves toward; stopWalk reverses it, so patrols alternate.
    /// </summary>
    public string direction;
    public EnemiesSensorScript sensor;
    SkeletonAnimation enemyAnim;
    MeshRenderer enemySprite;
    float mummySpeed = 0.4f;
    float mummySpeedRun = 1.0f;
    Transform bob;
    public float leftEnd;
    public float rightEnd;
    /// <summary>
    /// Set and cleared by wall collisions; startWalk reads them to refuse walking into a wall it is
    /// touching.
    /// </summary>
    bool wallLeft;
    bool wallRight;
    bool touchBob;
    float kickStopTime = 1.8f;
    float kickTimer;
    /// <summary>
    /// Shared countdown for timed animations; while isAnimation is true it falls each frame and, on
    /// reaching zero, hands over to SwitchAnim.
    /// </summary>
    float animationTimer;
    bool isAnimation;
    public AudioClip angrySound;
    public AudioClip attackSound;


    void Start () {
        idleTimer = idleStopTime;
        see = "front";
        enemyAnim = GetComponent<SkeletonAnimation>();
        enemySprite = enemyAnim.gameObject.GetComponent<MeshRenderer>();
        // The hero must exist under this exact name when the mummy starts, since later checks read
        // its position every frame.
        bob = GameObject.Find("BobHero").transform;
        kickTimer = kickStopTime;
    }
    
    void Update () {

        // While time runs faster than normal the mummy is forced back to idle every frame, and the
        // warning and kick checks, which need a time scale of exactly 1, stay off.
        if (Time.timeScale > 1.0f)
            stopWalk();

        // Only one timed animation runs at a time; a new one overwrites animationTimer, and
        // SwitchAnim acts on whatever state is current when it expires.
        if (isAnimation)
        {
            animationTimer -= Time.deltaTime;

            if (animationTimer <= 0)
            {
                isAnimation = false;
                SwitchAnim();
            }
        }

        if (currentAction == "stay")
        {
            idleTimer -= Time.deltaTime;

            // A 2 s idle ends in a walk; the timer is refilled before startWalk, so the next idle
            // also lasts the full period even when startWalk refuses to move.
            if (idleTimer <= 0)
            {
                idleTimer = idleStopTime;
                startWalk();
            }
        }

        if (currentAction != "kicked")
        {
            // Catch check: the hero is within 0.6 units horizontally and in the sensor, and no
            // game over has happened yet. It runs before the kick check and clears bobKick, so
            // when both could apply in the same frame the catch wins.
            if ((Mathf.Abs(bob.transform.position.x - transform.position.x) < 0.6f) && sensor.bobHere && !GlobalGameSettings.SharedInstance.gameover)
            {
                if ((see == "left" && bob.transform.position.x < transform.position.x) ||
                    (see == "right" && bob.transform.position.x > transform.position.x) || (see == "front"))
                {
                    // The skin3ArmyKickOff setting and a finished hero both prevent the catch.
                    if (!GlobalGameSettings.SharedInstance.skin3ArmyKickOff)
                    {
                        if (!bob.GetComponent<BobScript>().bobFinish)
                        {
                            bob.GetComponent<BobScript>().bobKick = false;
                            GlobalGameSettings.SharedInstance.gameover = true;
                            mummySpeedRun = 0.4f;
                            // stopWalk resets see and reverses direction; direction is then set
                            // again toward the hero, so the lunge in FixedUpdate goes at the hero.
                            // No countdown is armed here, so SwitchAnim moves on from attack only
                            // if one was already running.
                            stopWalk();
                            currentAction = "attack";
                            enemyAnim.AnimationName = "anim_attack";
                            GetComponent<AudioSource>().PlayOneShot(attackSound);

                            if(bob.transform.position.x < transform.position.x)
                            {
                                direction = "left";
                                enemyAnim.skeleton.FlipX = true;
                            }
                            else
                            {
                                direction = "right";
                                enemyAnim.skeleton.FlipX = false;
                            }
                        }
                    }
                }
            }
        }

        if (sensor.bobHere)
        {
            // A walking or idle mummy gets angry when the hero is on the side it looks at; after
            // stopWalk an idle mummy looks front, so it reacts to either side.
            if(currentAction == "walk" || currentAction == "stay")
            {
                if (Time.timeScale == 1.0f)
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

        // A running mummy that loses the hero still lunges: 1 s of attack, then SwitchAnim gives
        // 1.1 s of attack_ground, then idle.
        if(currentAction == "run" && !sensor.bobHere)
        {
            currentAction = "attack";
            enemyAnim.AnimationName = "anim_attack";
            GetComponent<AudioSource>().PlayOneShot(attackSound);
            animationTimer = 1.0f;
            isAnimation = true;
        }

        if (currentAction == "walk")
        {
            // Patrol limits are passed, not matched: the walk stops on the first frame beyond
            // leftEnd or rightEnd in the walking direction, and stopWalk turns the mummy around
            // for the next walk.
            if (transform.position.x < leftEnd && direction == "left")
            {
                stopWalk();
            }
            else if (transform.position.x > rightEnd && direction == "right")
            {
                stopWalk();
            }
        }

        // A kick lands from 0.7 units, slightly farther than the 0.6-unit catch, in any state but
        // kicked, including run and attack.
        if (currentAction != "kicked" && sensor.bobHere && Time.timeScale == 1.0f &&
             bob.GetComponent<BobScript>().bobKick && (Mathf.Abs(bob.transform.position.x - transform.position.x) < 0.7f))
             kickOff();        

        if (currentAction == "kicked")
        {
            kickTimer -= Time.deltaTime;

            // When kickTimer runs out, the mummy gets up for 1.9 s, returns to the foreground
            // layer and the Enemies tag, and turns toward the hero if it is still sensed.
            if (kickTimer <= 0)
            {
                kickTimer = kickStopTime;
                currentAction = "backFromKick";
                enemyAnim.AnimationName = "anim_back";
                animationTimer = 1.9f;
                isAnimation = true;

                enemySprite.sortingLayerName = "foreground";
                enemySprite.sortingOrder = 0;
                gameObject.tag = "Enemies";

                if (sensor.bobHere)
                {
                    if(bob.transform.position.x < transform.position.x)
                    {
                        direction = "left";
                    }
                    else
                    {
                        direction = "right";
                    }
                }

            }
            
        }        
               
    }

    /// <summary>
    /// Time.deltaTime here is the fixed step, so walking at 0.4 units/s moves 0.008 units per step
    /// with a 0.02 s step; running uses mummySpeedRun.
    /// </summary>
    void FixedUpdate () {

        if (currentAction == "walk")
        {
            if (direction == "right")
            {
                transform.position = new Vector2(transform.position.x + mummySpeed * Time.deltaTime, transform.position.y);
            }

            if (direction == "left")
            {
                transform.position = new Vector2(transform.position.x - mummySpeed * Time.deltaTime, transform.position.y);
            }
        }

        if (currentAction == "run")
        {
            if (direction == "right")
            {
                transform.position = new Vector2(transform.position.x + mummySpeedRun * Time.deltaTime, transform.position.y);
            }

            if (direction == "left")
            {
                transform.position = new Vector2(transform.position.x - mummySpeedRun * Time.deltaTime, transform.position.y);
            }

            // While running, the mummy catches the hero from 0.7 units; this check does not look
            // at facing, skin3ArmyKickOff or bobFinish.
            if ((Mathf.Abs(bob.transform.position.x - transform.position.x) < 0.7f) && sensor.bobHere && !GlobalGameSettings.SharedInstance.gameover)
            {
                GlobalGameSettings.SharedInstance.gameover = true;
                mummySpeedRun = 0.5f;
                currentAction = "attack";
                enemyAnim.AnimationName = "anim_attack";
                GetComponent<AudioSource>().PlayOneShot(attackSound);
            }
        }

        // During attack the mummy keeps sliding toward direction at 0.5 units/s until the state
        // changes.
        if (currentAction == "attack")
        {
            if (direction == "right")
            {
                transform.position = new Vector2(transform.position.x + 0.5f * Time.deltaTime, transform.position.y);
            }

            if (direction == "left")
            {
                transform.position = new Vector2(transform.position.x - 0.5f * Time.deltaTime, transform.position.y);
            }
        }

    }
    
    /// <summary>
    /// Only objects named Wall count. The wall's side relative to the mummy's centre picks the
    /// flag, and stopWalk runs from any state, turning the mummy away from that wall. A wall at
    /// exactly the same x sets neither flag.
    /// </summary>
    void OnCollisionEnter2D (Collision2D collision)
    {
        if(collision.gameObject.name == "Wall")
        {
            if(collision.gameObject.transform.position.x < transform.position.x)
            {
                wallLeft = true;
                stopWalk();
            }
        }

        if (collision.gameObject.name == "Wall")
        {
            if (collision.gameObject.transform.position.x > transform.position.x)
            {
                wallRight = true;
                stopWalk();
            }
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        // Uses the wall's side at the moment contact ends to pick which flag to clear.
        if (collision.gameObject.name == "Wall")
        {
            if (collision.gameObject.transform.position.x < transform.position.x)
            {
                wallLeft = false;
            }
        }

        if (collision.gameObject.name == "Wall")
        {
            if (collision.gameObject.transform.position.x > transform.position.x)
            {
                wallRight = false;
            }
        }
    }

    /// <summary>
    /// Walking into a known wall is refused at once: the mummy turns away from it, goes back to
    /// idle and waits out another idle period.
    /// </summary>
    void startWalk ()
    {
        enemyAnim.AnimationName = "anim_walk_side";
        enemyAnim.loop = true;
        currentAction = "walk";
        // see takes the walking side before the wall check; on refusal resetAction sets it back to
        // front.
        see = direction;

        if (direction == "left")
        {
            enemyAnim.skeleton.FlipX = true;

            if (wallLeft)
            {
                direction = "right";
                GetComponent<AudioSource>().Stop();
                currentAction = "stay";
                enemyAnim.AnimationName = "anim_idle1";
                resetAction();
            }
        }
        else
        {
            enemyAnim.skeleton.FlipX = false;

            if (wallRight)
            {
                direction = "left";
                GetComponent<AudioSource>().Stop();
                currentAction = "stay";
                enemyAnim.AnimationName = "anim_idle1";
                resetAction();
            }
        }
    }

    /// <summary>
    /// Faces the hero and plays the angry animation once. It lasts 1.5 s, stretched by
    /// timeReactionCoef when skin4SpyTimeReaction is on: a coefficient of 0.5 gives 1.5 + 0.75 =
    /// 2.25 s. SwitchAnim then starts a chase if the hero is still sensed, or returns to idle.
    /// </summary>
    void startWarning ()
    {
        GetComponent<AudioSource>().PlayOneShot(angrySound);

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

        enemyAnim.loop = false;
        currentAction = "warning";
        enemyAnim.AnimationName = "anim_angry";

        if (GlobalGameSettings.SharedInstance.skin4SpyTimeReaction)
        {
            animationTimer = 1.5f + 1.5f*GlobalGameSettings.SharedInstance.timeReactionCoef;
        }
        else
        {
            animationTimer = 1.5f;
        }

        isAnimation = true;
    }

    /// <summary>
    /// Sets idle and looks front, then reverses direction so the next startWalk heads the other
    /// way. idleTimer is not refilled here; after a walk it still holds the full 2 s set when the
    /// walk began.
    /// </summary>
    void stopWalk()
    {
        currentAction = "stay";
        enemyAnim.AnimationName = "anim_idle1";
        resetAction();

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
    /// Clearing bobKick makes one kick act once. The kickout animation plays for 0.45 s, then
    /// SwitchAnim switches to anim_out while kickTimer keeps counting. Time out is 1.8 s plus 1.8 s
    /// times each bonus coefficient that applies: with both at 0.5 it is 1.8 + 0.9 + 0.9 = 3.6 s.
    /// While untagged, the mummy no longer matches the Enemies tag.
    /// </summary>
    void kickOff()
    {
        bob.GetComponent<BobScript>().bobKick = false;
        stopWalk();
        currentAction = "kicked";
        gameObject.tag = "Untagged";
        enemyAnim.AnimationName = "anim_kickout";
        animationTimer = 0.45f;
        isAnimation = true;
        enemySprite.sortingLayerName = "objects";
        enemySprite.sortingOrder = 0;

        kickTimer = kickStopTime;

        if (GlobalGameSettings.SharedInstance.checkTrophyInSlots(10))
        {
            kickTimer += kickStopTime * GlobalGameSettings.SharedInstance.helmetMummyOutCoef;
        }

        if (GlobalGameSettings.SharedInstance.skin14DragonMummyOut)
        {
            kickTimer += kickStopTime * GlobalGameSettings.SharedInstance.mummyOutCoef;
        }
    }

    void resetAction()
    {
        // Looking front widens every facing check to both sides.
        see = "front";
    }

    /// <summary>
    /// Returns to idle without touching see or direction.
    /// </summary>
    void attackEnd()
    {
        currentAction = "stay";
        enemyAnim.AnimationName = "anim_idle1";
    }

    /// <summary>
    /// Runs only when the shared countdown expires. The stay, walk and run states have no branch
    /// and are left as they are.
    /// </summary>
    void SwitchAnim ()
    {
        if (currentAction == "warning")
        {
            enemyAnim.loop = true;

            // Whether the hero is still sensed when the warning ends decides between a chase and a
            // return to idle.
            if (sensor.bobHere)
            {
                enemyAnim.AnimationName = "anim_run_side";
                currentAction = "run";
            }
            else
            {
                currentAction = "stay";
                enemyAnim.AnimationName = "anim_idle1";
                resetAction();
            }
        }
        else if (currentAction == "kicked")
        {
            enemyAnim.AnimationName = "anim_out";
        }
        else if (currentAction == "attack")
        {
            currentAction = "attack_ground";
            animationTimer = 1.1f;
            isAnimation = true;
        }
        else if (currentAction == "attack_ground" || currentAction == "backFromKick")
        {
            currentAction = "stay";
            enemyAnim.AnimationName = "anim_idle1";
            resetAction();
        }
    }
}
