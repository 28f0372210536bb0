using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using Firebase.Analytics;
//https://firebase.google.com/docs/reference/unity/class/firebase/analytics
public class DetectiveScript : MonoBehaviour {
    public string currentAction; //hide ready stay walk warning palert alert goStairIn goStairOut waitForLiftDoors liftIn readyToElevate elevating readyToLiftOut liftOut prepareToFall fallDown stop
    private float idleStopTime = 1.5f;//время остановки детектива 1.5 секунды
    private float idleTimer;
    private float hideTimer;
    public float hideStopTime;
    private float mSec;
    private float mSec2;
    private float mSec3;
    private int mlSec;
    private int Sec;
    private AlarmCounterScript hideTimerText;
    public float enemySpeed = 0.6f;
    public string see;
    public string direction;
    public string whereBobToGo;
    //перемещение, анимация
    public EnemiesSensorScript sensor;
    private SkeletonAnimation enemyAnim;
    private MeshRenderer enemySprite;
    private Transform bob;
    //ВАРИАНТ ЛИФТА
    private Transform detectiveShadow;
    private bool isElevated = false;
    private float elevatorSpeed = 1.2f;
    //таймер ожидания когда откроются двери лифта
    private float timerWaitForLiftDoors;
    //пункты маршрута
    public List<string> checkPoints = new List<string>();
    //куда идет
    private string whereToGo;
    private Rigidbody2D body;
    public bool wallLeft;
    public bool wallRight;
    private bool touchBob;
    //ТОЧКИ МАРШРУТА
    public int currentPoint;//текущая точкакоторую проходим
    //координаты выхода из шахты лестницы или лифта
    private Vector3 stairExitCoor;
    //расстояние от детектива до доски слайдера - если меньше определенного - принять его роль
    public GameObject objectNearDetective;
    //ближайший объект детектива - для определения ближайшего слайдера
    public string objectNearDetectiveName;
    private ElevatorScript liftGoIn;//Если null - лестница
    private StairsScript stairGoIn;//Если null - лифт
    private float showSpeed = 0.004f;//скорость изменения размера при исчезании и наоборот
    private float animationTimer;
    private bool isAnimation;
    public MeshRenderer warningSprite;
    public MeshRenderer alertSprite;
    private bool detectiveFall;
    //стартовые параметры для рестарта уровня
    private Vector3 startPosition;
    public List<string> startCheckPoints = new List<string>();
    private bool rewind;

    private float startHideStopTime;
    private string startDirection;
    private string startWhereBobToGo;
    private EnemiesSensorScript startSensor;
    public AudioClip radioSound;

    [SerializeField]
    public AudioClip blinkSound;

    // Use this for initialization
    void Start () {
        startPosition = transform.localPosition;
        if(GlobalGameSettings.SharedInstance.checkTrophyInSlots(9))
        {
            // Trophy 9 lengthens the countdown by a fraction of itself: 4 s with a coefficient of
            // 0.25 gives 5 s. This runs before startHideStopTime is saved, so restarts keep the
            // longer time.
            hideStopTime = hideStopTime + hideStopTime*GlobalGameSettings.SharedInstance.detectiveTimerCoef;
        }
        hideTimerText = GameObject.Find("alarmTimerBack").GetComponent<AlarmCounterScript>();
        detectiveShadow = GameObject.Find("detectiveShadow").transform;
        body = gameObject.GetComponent<Rigidbody2D>();
        // Route points are counted from 1. checkPoints[currentPoint - 1] is the next target.
        currentPoint = 1;//начальная точка - стартует первой
        idleTimer = idleStopTime;
        hideTimer = hideStopTime;
        mSec = 0;
        mSec2 = 0;
        mSec3 = 0;
        mlSec = 99;
        // Whole seconds shown on the counter: 5.0 gives 5 and 4.7 gives 4.
        Sec = Mathf.FloorToInt(hideStopTime);
        currentAction = "hide";
        see = "front";
        enemyAnim = GetComponent<SkeletonAnimation>();
        enemySprite = enemyAnim.gameObject.GetComponent<MeshRenderer>();
        bob = GameObject.Find("BobHero").transform;//персонаж
        // Physics is off while he is hidden, so he does not fall before his turn.
        body.simulated = false;//выключаем влияние физики
                               //параметры на случай рестарта уровня
        startHideStopTime = hideStopTime;
        startDirection = direction;
        startWhereBobToGo = whereBobToGo;
        startSensor = sensor;
        //пункты маршрута
        for (int i = 0; i<checkPoints.Count;i++)
        {
            startCheckPoints.Add(checkPoints[i]);
        }
    }

    //добавить точку маршрута - передаем название слайдера
    public void addCheckPoint(string pointName)
    {
        // CheckSameStair may remove the last point as a side effect. The new point is added only
        // when it returns true.
        if (CheckSameStair(pointName)) //проверяем одинаковые ли лестницы на одном этаже - если да - удаляем один дубликат
        {
            checkPoints.Add(pointName);
        }
    }

    // Update is called once per frame
    void Update () {
        
        //анимации
        if (isAnimation)
        {
            //запускается только при определенных состоянияъ - изменение размера - уменьшение и увеличение
            animationTimer -= Time.deltaTime;
            //добавляем врагу находящемуся в лестнице свойства заднего плана - на одном слое с same
            if (currentAction == "goStairIn" && animationTimer < 0.2f && enemySprite.sortingLayerName!= "background")
            {
                // In the last 0.2 s of the door-in animation the sprite moves to the background
                // layer, so it appears to pass behind the door.
                enemySprite.sortingLayerName = "background";
                enemySprite.sortingOrder = 0;
            }
            if (animationTimer <= 0)
            {
                isAnimation = false;
                SwitchAnim();
            }
        }

        //анимация выхода детектива - таймер
        if (currentAction == "ready")
        {
            // hideTimer alone decides when the detective appears. The mSec counters only drive the
            // on-screen digits.
            hideTimer -= Time.deltaTime;
            mSec += Time.deltaTime;
            mSec2 += Time.deltaTime;
            mSec3 += Time.deltaTime;
            // mlSec drops by 1 every 0.05 s and by 8 every 0.1 s, 100 a second in all, so it
            // reaches 0 as the second ends. It is set back to 99 on each whole second, when Sec
            // also drops by one.
            if(mSec3>=0.05f)
            {
                mSec3 = 0;
                mlSec -= 1;
            }
            if(mSec2>=0.1f)
            {
                mSec2 = 0;
                mlSec -= 8;
            }
            if (mSec >= 1)
            {
                mSec = 0;
                mlSec = 99;
                Sec--;
            }
            hideTimerText.showSeconds(Sec);
            hideTimerText.showMSeconds(mlSec);//миллисекунды
            if (hideTimer <= 0)
            {
                // The timer is reset so the next countdown after a restart starts from the full
                // time. prepareToFall waits 0.7 s before SwitchAnim drops him in.
                hideTimer = hideStopTime;
                hideTimerText.showSeconds(0);
                hideTimerText.showMSeconds(0);
                currentAction = "prepareToFall";
                //запускаем анимацию - отключаем индикатор
                animationTimer = 0.7f;//длительность анимации - 0,7 - 4 фрейма
                isAnimation = true;
                GameObject.Find("alarmBar").transform.localPosition = new Vector3(0.5f, 3.6f, 0f);
                hideTimerText.resetAlarmBar();
            }
        }
        //анимация стоит в двери
        if (currentAction == "stay")
        {
            idleTimer -= Time.deltaTime;
            if (idleTimer <= 0)
            {
                idleTimer = idleStopTime;
                //когда вышли
                startWalk();
            }
        }
        //установить зону ударения
        // Not while he is still hidden or counting down (hide, ready, prepareToFall).
        if (Mathf.Abs(bob.transform.position.x - transform.position.x) < 0.7f && sensor.bobHere && !body.isKinematic && Time.timeScale == 1 && !GlobalGameSettings.SharedInstance.gameover && currentAction != "hide" && currentAction != "ready" && currentAction != "prepareToFall")
        {
            Debug.Log("Detective touched!");
            // stopWalk reverses direction. The lines below then replace it with the side the hero
            // is on.
            stopWalk();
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
            currentAction = "alert";
            enemyAnim.AnimationName = "anim _warning_red";//анимация удара
            enemySprite.sortingLayerName = "foreground";
            enemySprite.sortingOrder = 0;
            // Setting gameover stops this block from firing again on later frames.
            GlobalGameSettings.SharedInstance.gameover = true;
            //меняем сцену бобу
            bob.GetComponent<BobScript>().detectiveCatch = true;
            GetComponent<AudioSource>().PlayOneShot(radioSound);
            warningSprite.sortingLayerName = "Default";
            warningSprite.sortingOrder = -10;
            alertSprite.sortingLayerName = "screens";
            alertSprite.sortingOrder = 6;
        }

        //Если увидел героя
        if (sensor.bobHereForDetective && currentAction == "walk" && Time.timeScale == 1)
        {
            if(bob.transform.position.x < transform.position.x && see == "left")
            {
                startWarning();
            }else if (bob.transform.position.x > transform.position.x && see == "right")
            {
                startWarning();
            }
        }else if(sensor.bobHereForDetective && currentAction == "stay")
        {
            startWarning();
        }
    }

    void FixedUpdate()
    {
        //детектив ждет у двери лифта - лифт освободился
        if (currentAction == "waitForElevator" && objectNearDetective != null && objectNearDetective.GetComponent<ElevatorScript>().someOneInLift == "none")
        {
            startWalk();
        }
        //Движение по горизонтали
        if (currentAction == "walk")
        {
            // Each wall flag blocks movement toward its own side only.
            if (!wallRight && direction=="right")
            {
                transform.position = new Vector2(transform.position.x + enemySpeed * Time.deltaTime, transform.position.y);
            }
            if (!wallLeft && direction == "left")
            {
                transform.position = new Vector2(transform.position.x - enemySpeed * Time.deltaTime, transform.position.y);
            }
        };

        //запустить таймер - время ожидания обои дверей открытых
        if(currentAction=="readyToElevate")
        {
            timerWaitForLiftDoors -= Time.deltaTime;
            if( timerWaitForLiftDoors <= 0)
            {
                detectiveShadow.position = transform.position;//на уровень двери лифта
                isElevated = true;//в цикле поймем что идем вверх или вниз
                currentAction = "elevating";//сменить сначения после того как поднялись на нужный этаж
                // The shadow starts 0.5 above the door and is what travels between floors. The
                // detective himself is not moved until arrival.
                detectiveShadow.position = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
            }
        }

        if(currentAction == "readyToLiftOut")
        {
            timerWaitForLiftDoors -= Time.deltaTime;
            if(timerWaitForLiftDoors<=0)
            {
                transform.position = new Vector3(stairExitCoor.x, stairExitCoor.y - 0.4f, 1f);
                currentAction = "liftOut";
                //выходим из лифта
                enemyAnim.AnimationName = "anim _door_out";
                animationTimer = 0.4f;//длительность анимации
                isAnimation = true;
                enemySprite.sortingLayerName = "foreground";
            }
        }

        //движемся в лифте
        if (isElevated)
        {
            if (whereToGo == "down")
            {
                detectiveShadow.position = new Vector2(transform.position.x, detectiveShadow.position.y - elevatorSpeed * Time.deltaTime);
            }
            else
            {
                detectiveShadow.position = new Vector2(transform.position.x, detectiveShadow.position.y + elevatorSpeed * Time.deltaTime);
            }
            //если поднялись - просто меняем текущий этаж
            //точка выхода stairExitCoor.y
            if (Mathf.Abs(detectiveShadow.position.y - stairExitCoor.y) < 0.05f)
            {
                isElevated = false;
                //закроем лифт которым доехали
                liftGoIn.EndLoop();
                // The body is placed 0.5 below the exit point. liftOut then lowers it a further
                // 0.012 per fixed step for 0.4 s.
                transform.position = new Vector3(transform.position.x, stairExitCoor.y - 0.5f, 1f);
                // Parked at (0, 10) to keep it out of view between rides.
                detectiveShadow.position = new Vector2(0, 10);//убираем тень чтобы не мельтешила
                currentAction = "readyToLiftOut";//на следующем кадре сработает anim _door_out
                timerWaitForLiftDoors = 0.6f;//пауза - время выхода из лифта
                GetComponent<AudioSource>().PlayOneShot(blinkSound);
                //запустить анимацию дверей лифта
                liftGoIn.exitLift.GetComponent<ElevatorScript>().OpenDoors();
            }
        }

        //уходим в лестницу
        if (currentAction == "goStairIn")
        {
            // At the default 0.02 s fixed step, the 0.4 s door animation is about 20 steps, so the
            // scale falls by about 0.08. goStairOut grows it back by roughly the same amount over
            // its own 0.4 s.
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x - showSpeed , gameObject.transform.localScale.y - showSpeed, 1f);
            if (whereToGo == "down")
            {
                transform.position = new Vector3(transform.position.x, transform.position.y - 0.005f, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + 0.012f, transform.position.z);
            }
        }

        if (currentAction == "liftIn")
        {
            //уходим в лифт
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.005f, transform.position.z);
        }

        if (currentAction == "liftOut")
        {
            //выходим из лифта
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.012f, transform.position.z);
        }


        //выходим из лестницы на этаже
        if (currentAction == "goStairOut")
        {
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + showSpeed, gameObject.transform.localScale.y + showSpeed, 1f);
        }
    }

    //запускаем ходьбу - после остановки
    void startWalk()
    {
        // Leaving the stop releases the stair or lift he last used, so others may take it. It is
        // released once: a later walk does not free it again while someone else is in it.
        if (stairGoIn != null)
        {
            //симулируем что вышел на этаже - меняем состояние слайдера
            stairGoIn.setBusy(false);
            stairGoIn = null;
        }
        if (liftGoIn != null)
        {
            //симулируем что вышел на этаже - меняем состояние слайдера
            liftGoIn.setBusy("none");
            liftGoIn = null;
        }
        currentAction = "walk";
        enemyAnim.AnimationName = "anim _walk_side";//детектив идет вправо - при направлении влево flipX-true			
        // Walking direction always comes from whereBobToGo, which stairs, lifts and walls set
        // beforehand.
        direction = whereBobToGo;
        see = direction;
        if (direction == "left")
        {
            enemyAnim.skeleton.FlipX = true;
        }
        else
        {
            enemyAnim.skeleton.FlipX = false;
        }
    }

    //остановка
    void stopWalk()
    {
        // Stopping reverses direction and sets see to front.
        currentAction = "stay";
        enemyAnim.AnimationName = "anim _idle";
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

    //сбросить флаги взгляда на всякий случай
    void resetAction () {
        see = "front";
    }

    //детектив заметил героя - предупреждение
    void startWarning()
    {
        currentAction = "warning";
        enemyAnim.AnimationName = "anim _attention_yellow";
        // The warning lasts 0.9 s. SwitchAnim then checks the sensor again, and once more 0.2 s
        // later. The alarm is raised only if the hero is seen at both checks; otherwise the
        // detective goes back to standing.
        animationTimer = 0.9f;
        isAnimation = true;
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
        warningSprite.sortingLayerName = "screens";
        warningSprite.sortingOrder = 6;
    }

    //Обработка входящих в коллайдер объектов - точки удаления, сенсоры, занятый лифт
    void OnTriggerEnter2D (Collider2D coll) {
        if (coll.gameObject.tag == "remove_by_detective")
        {
            coll.gameObject.GetComponent<RemoveDetectivePoint>().openDoors();
        }
        if (coll.gameObject.tag == "Sensors")
        {
            // From here on, sightings and touches are read from this sensor.
            sensor = coll.gameObject.GetComponent<EnemiesSensorScript>();
        }
        //лифт занят бобом - ждем
        if (currentPoint <= checkPoints.Count)
        {
            // Only the lift that is the next route point makes him wait when the hero is inside.
            // States already committed to the ride are excluded, so this does not re-trigger.
            if (coll.gameObject.tag == "Elevators" && checkPoints[currentPoint - 1] == coll.gameObject.name && coll.gameObject.GetComponent<ElevatorScript>().someOneInLift == "bob" && currentAction != "waitForElevator" && currentAction != "liftIn" && currentAction != "readyToElevate")
            {
                stopWalk();
                currentAction = "waitForElevator";
            }
        }
        else if (coll.gameObject.tag == "Elevators" && coll.gameObject.GetComponent<ElevatorScript>().someOneInLift == "bob" && currentAction != "waitForElevator" && currentAction != "liftIn" && currentAction != "readyToElevate")
        {
            // Once the route is used up, any lift holding the hero makes him wait.
            stopWalk();
            currentAction = "waitForElevator";
        }
    }

    //Обработка коллайдеров с лестницей и лифтом - куда смотреть, куда идти
    void OnTriggerStay2D (Collider2D coll) {
        //обработка лестницы
        if (coll.gameObject.tag == "Stairs")
        {
            //кэшируем объект - выбрали ближайший объект до детектива
            objectNearDetective = coll.gameObject;
            if(rewind)
            {
                whereBobToGo = objectNearDetective.GetComponent<StairsScript>().whereToExit;
            }
            else {
                whereBobToGo = objectNearDetective.GetComponent<StairsScript>().whereBobToGo;
            }
            
            // Direction is overwritten on every step spent overlapping a stair or lift, even when
            // it is not a route point.
            direction = whereBobToGo;
            // checkPoints is indexed with currentPoint - 1, so this guard keeps the index in
            // range. Once the route is used up, stairs and lifts only steer direction.
            if (currentPoint <= checkPoints.Count)
            {
                // A busy stair is not entered. OnTriggerStay2D repeats every physics step, so he
                // enters as soon as it frees while he still overlaps it.
                if (!objectNearDetective.GetComponent<StairsScript>().isBusy && checkPoints[currentPoint - 1] == coll.gameObject.name)//контрольная точка
                {

                    //выбираем выход лестницы которым выйдем
                    stairExitCoor = objectNearDetective.GetComponent<StairsScript>().exitStair.position;
                    objectNearDetectiveName = coll.gameObject.tag;
                    stairGoIn = objectNearDetective.GetComponent<StairsScript>();
                    stairGoIn.setBusy(true);
                    stopWalk();
                    //сместить контрольную точку
                    currentPoint++;

                    if (stairExitCoor.y < transform.position.y)
                    {
                        whereToGo = "down";
                        //при спуске - фон
                        enemySprite.sortingLayerName = "background";
                        enemySprite.sortingOrder = 0;
                    }
                    else
                    {
                        whereToGo = "up";
                    }
                    // x is set to the exit's x, so the reappearance in SwitchAnim only needs a
                    // vertical jump.
                    transform.position = new Vector3(stairExitCoor.x, transform.position.y, 1f);
                    // Physics stays off while the position is set by hand through the stair.
                    // SwitchAnim turns it back on when goStairOut ends.
                    body.simulated = false;//выключаем влияние физики чтобы не отъехал по вертикали
                    currentAction = "goStairIn";
                    //заходим за дверь
                    enemyAnim.AnimationName = "anim _door_in";
                    animationTimer = 0.4f;//длительность анимации
                    isAnimation = true;
                }
            }
        }

        //обработка лифта
        if (coll.gameObject.tag == "Elevators")
        {
            //кэшируем объект - выбрали ближайший объект до детектива
            objectNearDetective = coll.gameObject;
            if(rewind)
            {
                whereBobToGo = objectNearDetective.GetComponent<ElevatorScript>().whereToExit;
            }
            else
            {
                whereBobToGo = objectNearDetective.GetComponent<ElevatorScript>().whereBobToGo;
            }
            
            direction = whereBobToGo;
            if (currentPoint <= checkPoints.Count)
            {
                //лифт свободен и точка маршрута совпала
                if (objectNearDetective.GetComponent<ElevatorScript>().someOneInLift == "none" && checkPoints[currentPoint - 1] == coll.gameObject.name)
                {

                    liftGoIn = objectNearDetective.GetComponent<ElevatorScript>();
                    stairExitCoor = liftGoIn.exitLift.position;
                    liftGoIn.OpenDoors();
                    objectNearDetectiveName = coll.gameObject.tag;
                    liftGoIn.setBusy("detective");
                    //остановиться
                    if (currentAction != "waitForElevator")
                    {
                        // A detective coming from waitForElevator has already been stopped.
                        // Calling stopWalk again would reverse his direction a second time.
                        stopWalk();
                    }
                    
                    if (stairExitCoor.y < transform.position.y)
                    {
                        whereToGo = "down";
                    }
                    else
                    {
                        whereToGo = "up";
                    }
                    transform.position = new Vector3(stairExitCoor.x, transform.position.y, transform.position.z);
                    currentAction = "waitForLiftDoors";
                    // Doors take 0.3 s to open. SwitchAnim then moves him into the lift, and after
                    // 0.4 s more, readyToElevate closes the doors and waits 0.6 s before the ride.
                    animationTimer = 0.3f;//время открытия дверей
                    isAnimation = true;
                }
            }
        }

    }

    void readyToElevate()
    {
        // The doors are closed on the detective's behalf before the 0.6 s wait that precedes the
        // ride.
        liftGoIn.CloseDoors("detective");
        currentAction = "readyToElevate";
        enemyAnim.AnimationName = "anim _idle";
        timerWaitForLiftDoors = 0.6f;
    }
    //используя триггер убираем ближайший объект, если вышли из него
    void OnTriggerExit2D (Collider2D coll) {
        if (coll.gameObject.tag == "Stairs")
        {
            objectNearDetective = null;
            objectNearDetectiveName = "none";
        }

        //если лифт и детектив прошел мимо - закрыть дверь
        if (coll.gameObject.tag == "Elevators" && currentAction == "walk")
        {
            // Doors are closed only when he walks past. During a lift ride the state is not walk,
            // so the doors are left alone.
            Debug.Log("закрываем лифт детектив");
            coll.gameObject.GetComponent<ElevatorScript>().CloseDoors("detective");
            objectNearDetective = null;
            objectNearDetectiveName = "none";


        }
    }

    //активация детектива
    //когда нажали на зеленую точку старта
    public void GetReady () {
        currentAction = "ready";
        hideTimerText.ShowAlarmBar();
        hideTimerText.setScaleSpeedDigits(hideStopTime);
        // Speed is reset to 0.6 before the cuts, so repeated calls do not compound. Both cuts can
        // apply: with a coefficient of 0.2 each, 0.6 − 0.12 − 0.12 = 0.36.
        enemySpeed = 0.6f;
        if(GlobalGameSettings.SharedInstance.checkTrophyInSlots(13))
        {
            enemySpeed = enemySpeed - 0.6f * GlobalGameSettings.SharedInstance.detectiveSpeedSpeedCoef;
        }
        if (GlobalGameSettings.SharedInstance.skin12IndianDetectiveSpeed)
        {
            enemySpeed = enemySpeed - 0.6f * GlobalGameSettings.SharedInstance.detectiveSpeedSpeedCoef;
        }
    }

    //остановить детектива - при проигрыше
    //ставим действие - стоит
    //меняем анимацию детектива - стоит
    //обнуляем действие
    public void detectiveStop () {
        hideTimerText.HideAlarmBar();
        // Zero speed makes any further walk step a no-op.
        enemySpeed = 0;
        currentAction = "stop";
        enemyAnim.AnimationName = "anim _idle";
        resetAction();
    }

    //проверка лестниц на одном уровне -по последнему символу
    bool CheckSameStair(string str2)
    {
        // An empty route accepts any first point.
        if (checkPoints.Count == 0)
        {
            return true;
        }
        string str1 = checkPoints[checkPoints.Count - 1];
        // Two points count as the same floor when their names end in the same character. The
        // earlier point is then removed and the new one is not added, so the pair cancels out: a
        // route of "s1" followed by adding "L1" ends up empty. Names must be non-empty, or
        // Substring throws ArgumentOutOfRangeException.
        if (str1.Substring(str1.Length - 1) == str2.Substring(str2.Length - 1))
        {
            checkPoints.RemoveAt(checkPoints.Count - 1);
            return false;
        }
        else
        {
            return true;
        }
        
    }

    //рестарт позиции детектива - когда проиграли и продожили
    public void restartDetective()
    {
        detectiveShadow.position = new Vector2(0, 10);
        hideTimerText.HideAlarmBar();
        // He is parked out of view until the countdown ends.
        transform.localPosition = new Vector3(-4.2f, 20f, 0f);
        hideStopTime = startHideStopTime;
        direction = startDirection;
        whereBobToGo = startWhereBobToGo;
        // The sensor follows the last sensor trigger entered. Restart puts back the one he started
        // with.
        sensor = startSensor;
        // The route is rebuilt from the copy made in Start, so points removed or passed during the
        // run come back.
        checkPoints.Clear();
        for (int i = 0; i<startCheckPoints.Count; i++)
        {
            checkPoints.Add(startCheckPoints[i]);
        }
        enemyAnim.AnimationName = "anim _appear";
        // The appear animation stays frozen until prepareToFall sets timeScale back to 1.
        enemyAnim.timeScale = 0;
        warningSprite.sortingLayerName = "Default";
        warningSprite.sortingOrder = -10;
        alertSprite.sortingLayerName = "Default";
        alertSprite.sortingOrder = -10;
        currentPoint = 1;//начальная точка - стартует первой
        idleTimer = idleStopTime;
        hideTimer = hideStopTime;
        mSec = 0;
        mSec2 = 0;
        mSec3 = 0;
        mlSec = 99;
        Sec = Mathf.FloorToInt(hideStopTime);
        currentAction = "hide";
        see = "front";
        body.simulated = false;//выключаем влияние физики
    }

    //обработка переключения анимаций
    void SwitchAnim ()
    {
        if (currentAction == "warning")
        {
            if (sensor.bobHereForDetective)
            {
                currentAction = "palert";
                animationTimer = 0.2f;
                isAnimation = true;
                warningSprite.sortingLayerName = "Default";
                warningSprite.sortingOrder = -10;
            }
            else
            {
                currentAction = "stay";
                enemyAnim.AnimationName = "anim _idle";
                resetAction();
                warningSprite.sortingLayerName = "Default";
                warningSprite.sortingOrder = -10;
            }
        }
        else if (currentAction == "palert")
        {

            if (sensor.bobHereForDetective)
            {
                currentAction = "alert";
                enemyAnim.AnimationName = "anim _warning_red";
                GlobalGameSettings.SharedInstance.gameover = true;
                //меняем сцену бобу
                bob.GetComponent<BobScript>().detectiveCatch = true;
                GetComponent<AudioSource>().PlayOneShot(radioSound);
                alertSprite.sortingLayerName = "screens";
                alertSprite.sortingOrder = 6;
                // An alarm from sight puts the sprite on the hero layer. An alarm from touch uses
                // the foreground layer instead.
                enemySprite.sortingLayerName = "hero";
                enemySprite.sortingOrder = 2;
            }
            else
            {
                currentAction = "stay";
                enemyAnim.AnimationName = "anim _idle";
                resetAction();
                warningSprite.sortingLayerName = "Default";
                warningSprite.sortingOrder = -10;
            }
        }
        else if (currentAction == "goStairIn")
        {
            transform.position = new Vector3(stairExitCoor.x, stairExitCoor.y-0.45f, 1f);
            currentAction = "goStairOut";
            enemyAnim.AnimationName = "anim _door_out";
            animationTimer = 0.4f;//длительность анимации
            isAnimation = true;
        }
        else if (currentAction == "goStairOut")
        {
            body.simulated = true;//включаем обработку гравитации из2d
            enemySprite.sortingLayerName = "hero";
            enemySprite.sortingOrder = -1;
            currentAction = "stay";
            enemyAnim.AnimationName = "anim _idle";
        }
        else if (currentAction == "waitForLiftDoors")
        {
            //запускаем вход в лифт
            currentAction = "liftIn";
            enemySprite.sortingLayerName = "background";
            enemySprite.sortingOrder = -1;
            enemyAnim.skeleton.FlipX = false;
            //чтобы не влиял гравитацией в лифте
            body.isKinematic = true;
            //смещаемся внутрь лифта
            transform.position = new Vector3(stairExitCoor.x, transform.position.y + 0.15f, 1f);

            enemyAnim.AnimationName = "anim _door_in";
            animationTimer = 0.4f;//длительность анимации
            isAnimation = true;

            //переключаем точку маршрута на следующую - выезжаем из лифта на следующем этаже и продолжаем маршрут
            currentPoint += 1;//выполнили точку маршрута - переключаемся на следующую
        }
        else if (currentAction == "liftIn")
        {
            readyToElevate();
        }
        else if (currentAction == "liftOut")
        {
            body.isKinematic = false;
            enemySprite.sortingLayerName = "hero";
            enemySprite.sortingOrder = -1;
            currentAction = "stay";
            enemyAnim.AnimationName = "anim _idle";
        }
        else if (currentAction == "fallDown")
        {
            startWalk();
        }
        else if (currentAction == "prepareToFall")
        {
            // Physics is switched on at the start position so he falls onto the floor. After the
            // 1.4 s appear animation he starts walking.
            body.simulated = true;
            enemyAnim.loop = true;
            enemyAnim.timeScale = 1;
            currentAction = "fallDown";
            enemyAnim.AnimationName = "anim _appear";
            animationTimer = 1.4f;
            isAnimation = true;
            GameObject.Find("topBar").GetComponent<SoundsCollectionsScript>().playSound("detectiveIncomingSound");
            transform.localPosition = startPosition;
        }
    }
        
    
    //столкновение со стенами
    void OnCollisionEnter2D (Collision2D collision) {
        // Only objects named exactly "wall" count. The side is judged by comparing centre x
        // positions.
        if (collision.gameObject.name == "wall")
        {
            // Hitting a wall turns him round at once. whereBobToGo is set between the stop and the
            // restart so the new walk heads away from the wall.
            if (collision.gameObject.transform.position.x < transform.position.x)
            {
                wallLeft = true;
                stopWalk();
                whereBobToGo = "right";
                startWalk();
            }
        }
        if (collision.gameObject.name == "wall")
        {
            if (collision.gameObject.transform.position.x > transform.position.x)
            {
                wallRight = true;
                stopWalk();
                whereBobToGo = "left";
                startWalk();
            }
        }
    }

    //уходит от стен
    void OnCollisionExit2D (Collision2D collision) {
        if (collision.gameObject.name == "wall")
        {
            if (collision.gameObject.transform.position.x < transform.position.x)
            {
                // A flag is cleared only when leaving a wall on that side, and it blocks movement
                // only toward that side.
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
}
