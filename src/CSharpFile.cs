/*
 * Runs one round of a runner game in which the hero passes a strip of platforms and the player
 * must press the one of three buttons whose picture matches the nearest uncleared platform.
 * GeneraticTerrain builds the background and ten recycled platforms. It draws the button pictures
 * from the shared static list that each TerrainPosicion joins, and ends the round through GameStop
 * on a wrong press or when the hero comes within 5 units of that platform. Pickups spawned on
 * cleared platforms raise static counters and the score in Mony, which Resultat shows on the
 * result panel, and a booster pickup clears platforms by itself for ten seconds. Statics such as
 * ballsNum, mainTaimer, the pause flags and allPlatform outlive scene loads, so
 * GeneraticTerrain.Start sets them back first, and ReclamaShow decides after each restart whether
 * to call Appodeal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using AppodealAds.Unity.Api;

/// <summary>
/// Recycles one ground platform. When the object named "Di" is more than 19.14 units past it in x,
/// it jumps ahead and takes a new random picture, so ten platforms make an endless strip.
/// </summary>
public class TerrainPosicion : MonoBehaviour {

    const float RAZMER = 6.38f;

    /// <summary>
    /// Index into GeneraticTerrain.sp for this platform's picture; 0 marks a plain or already
    /// cleared platform, which PlatformEqual skips.
    /// </summary>
    public int spRand;
    private Transform myTransform;
    private Vector2 moveTo;
    private Transform hiro;
    private SpriteRenderer mySprite;
    /// <summary>
    /// Static and shared by every platform, so it outlives a scene load; GeneraticTerrain.Start,
    /// KeyRestart and MainMenu clear it.
    /// </summary>
    public static List<TerrainPosicion> allPlatform = new List<TerrainPosicion>();

    public static float speedTer = 2f;

    void Start() {
        mySprite = GetComponent<SpriteRenderer>();
        myTransform = GetComponent<Transform>();
        hiro = GameObject.Find("Di").transform;
        myTransform = GetComponent<Transform>();
        allPlatform.Add(this);
        // GeneraticTerrain.Start sets spRand right after Instantiate, and this Start runs later,
        // so the first picture follows that choice.
        GetComponent<SpriteRenderer>().sprite = GameObject.Find("Main Camera").GetComponent<GeneraticTerrain>().sp[spRand];
    }

    void Update() {

        PoolZemlia();
    }

    void PoolZemlia() {
        // The threshold equals 3 × RAZMER (19.14), so a platform moves on only once it lies three
        // widths behind the hero.
        if (hiro.position.x - myTransform.position.x > 19.14F) {
            // Adds RAZMER × 10 = 63.8, the length of the ten-platform strip built in
            // GeneraticTerrain.Start, so the moved platform lands one width after the current last
            // one.
            myTransform.position = new Vector2(myTransform.position.x + (RAZMER * 10), myTransform.position.y);
            // The integer Range excludes its upper bound, so recycled platforms get pictures 1 to
            // 20, while the first fill in GeneraticTerrain.Start draws 1 to 28.
            spRand = UnityEngine.Random.Range(1, 21);
            mySprite.sprite = GameObject.Find("Main Camera").GetComponent<GeneraticTerrain>().sp[spRand];

        }
    }



}

/// <summary>
/// Sits on the object named "Main Camera", where TerrainPosicion and Mony look it up with
/// GameObject.Find.
/// </summary>
public class GeneraticTerrain : MonoBehaviour {

    #region Саунды и звуки

    public AudioClip buttonAudioTrue;
    public AudioClip go;
    public AudioClip click;
    public AudioClip GamOve;
    public float buttonVolume;
    public float goVolume;
    public float clickVolume;
    public float GamOveVolume;
    #endregion
    Button froz;
    Button _pause;
    public GameObject button1, button2, button3;
    /// <summary>
    /// Platform and button pictures; index 0 is the plain picture put on cleared platforms, and
    /// ChengFigure draws indices 0 to 28, so all 29 slots are read.
    /// </summary>
    public Sprite[] sp = new Sprite[29];
    public Sprite[] timeSprite;

    #region Background
    public GameObject oblocaBuf1, oblocaBuf2, terrainBufer, backgraundBuf, fonBuf3, fonBuf1, fonBuf2, cloudsBuf;

    GameObject obloca1, obloca2, terrain, backgraund, fon3, fon1, fon2, clouds;
    const float PLATFORMSIZ = 6.38F;
    const float centrFon = 3.7f;
    #endregion
    public GameObject buttonRestart;
    /// <summary>
    /// Which button (0, 1 or 2) carries the matching picture; ButtonControl compares the pressed
    /// index with it, and it is rolled again before each ChengFigure call.
    /// </summary>
    public int buttonTrue;
    public Text balls;
    public static int ballsNum;
    private SpriteRenderer timeRenderer;

    private float _timer;
    /// <summary>
    /// Seconds of play counted in FixedUpdate; it drives button motion after 15 and 30 seconds, the
    /// spin in ImgRotation and the time on the result panel.
    /// </summary>
    public static float mainTaimer;

    public Transform[] point;
    public Transform hiro;

    //Нижеследующий код отвечает за то, что будет происходить при получении бонуса
    public static float timeAvtoGame;
    /// <summary>
    /// Gate for BonusAvtoGame: Mony sets it on a booster pickup, and each pass clears it on entry
    /// and sets it again after 0.5 s, so at most one pass runs at a time.
    /// </summary>
    public static bool timeKor;
    public Text timeSuprerP;
    IEnumerator bonusAvto;//the booster pass now running, for GameStop to stop

    public GameObject canvasPausMenu, effectPlatform, mony, sabfir, bonus;

    private Transform tranB1, tranB2, tranB3;
    /// <summary>
    /// Platform picked by the last PlatformEqual call; the critical check, the booster pass,
    /// RandomBonus and ButtonControl all act on it.
    /// </summary>
    private GameObject Current_Nearest_Platform;
    //Заморозка времени
    public GameObject clockBonus, clockBonusRef;
    public Text countClock;
    public static int clockCount;
    public GameObject TimeObj;
    public static int pausEnable = 1;//если 1 то команда на паузу прошла 0 не прошла
    public static bool _pau = true;//Если нуль пауза активна , если 1 то пауза не активна
    /// <summary>
    /// While true, Update starts a CriticalPlatform check; the check clears it at once and sets it
    /// again after 0.5 s, so the distance test runs about twice a second.
    /// </summary>
    bool corCriticalPl;
    public GameObject panelResultat;

    GameObject mainCanvas;
    /// <summary>
    /// Lets ClipGameOver start only once per scene load, although later critical checks can call
    /// GameStop again.
    /// </summary>
    bool corGameOver;
    //Рекламный эффект
    ReclamaShow reclama;
    /// <summary>
    /// True while a ClearCache wait is pending, so Update starts only one at a time.
    /// </summary>
    bool clearCache;

    /// <summary>
    /// Clearing allPlatform here does not drop the new platforms: they join the list in their own
    /// Start, which runs after they are instantiated below.
    /// </summary>
    void Start() {
        clearCache = false;
        reclama = new ReclamaShow();
        corGameOver = true;
        pausEnable = 1;
        _pau = true;
        ballsNum = 0;
        TerrainPosicion.allPlatform.Clear();
        clockCount = 0;
        TerrainPosicion.allPlatform.Clear();
        mainCanvas = GameObject.Find("CanvasButtonFigure");
        Mony.mony = 0;
        Mony.clock = 0;
        Mony.avto = 0;
        Mony.kristal = 0;
        clockCount = 0;//количество заморозков
        DiegoPos.animSpeed = 0.8F;
        DiegoPos.diegoSpeed = 2.5F;
        ballsNum = 0;
        corCriticalPl = false;

        //Картинка часов заморозки
        timeRenderer = TimeObj.GetComponent<SpriteRenderer>();

        //Код бонусов роста очков за платформы и количество тайма
        timeAvtoGame = 0f;
        timeSuprerP.text = timeAvtoGame.ToString();
        napravlenie = false;
        //Выключить кнопки
        button1.GetComponent<Button>().interactable = false;
        button2.GetComponent<Button>().interactable = false;
        button3.GetComponent<Button>().interactable = false;
        //Добавим трансформацию
        tranB1 = button1.GetComponent<Transform>();
        tranB2 = button2.GetComponent<Transform>();
        tranB3 = button3.GetComponent<Transform>();

        mainTaimer = 0;
        ballsNum = 0;
        _pause = GameObject.Find("ButtonPaus").GetComponent<Button>();

        //СОЗДАНИЕ НОВОГО БЕКГРАУНДА
        fon1 = null;
        fon2 = null;
        fon3 = null;
        obloca1 = null;
        obloca2 = null;
        backgraund = null;

        // Each layer gets three copies; only the last copy stays in its field.
        BackgroundPoz(ref backgraund, backgraundBuf);
        BackgroundPoz(ref obloca1, oblocaBuf1);
        BackgroundPoz(ref obloca2, oblocaBuf2);
        BackgroundPoz(ref fon1, fonBuf1);
        BackgroundPoz(ref fon2, fonBuf2);
        BackgroundPoz(ref fon3, fonBuf3);


        // Places platforms at x = -16.11 + 6.38 × i, so i = 9 lands at 41.31. The first six get
        // picture 0, which PlatformEqual skips, so the first platform to match is the seventh.
        for (int i = 0; i < 10; i++) {
            terrain = (GameObject)Instantiate(terrainBufer);
            terrain.transform.position = new Vector2(-16.11f + (PLATFORMSIZ * i), -7.65f);
            if (i < 6) terrain.GetComponent<TerrainPosicion>().spRand = 0;
            else {
                terrain.GetComponent<TerrainPosicion>().spRand = UnityEngine.Random.Range(1, 29);
            }

        }
    }
    //Считаем время игры и таймер бонуса
    private void FixedUpdate() {

        // Time counts only while the hero runs and the pause button is enabled, so waiting, paused
        // and finished rounds add nothing.
        if (DiegoPos.go && pausEnable == 0) {
            mainTaimer += Time.fixedDeltaTime;
        }

        // The booster countdown is spent on every fixed step, where Time.deltaTime returns the
        // fixed step length.
        TimeAvtoGame();
    }

    void Update() {
        if (!clearCache) StartCoroutine(ClearCache());
        if (corCriticalPl) {
            StartCoroutine(CriticalPlatform());
        }
        TransformButton();

        PauseEnabled();

        // Short-circuit: TimeAvtoGame is called here, and spends time, only while timeKor is set.
        if (timeKor && TimeAvtoGame()) {
            StartCoroutine(bonusAvto = BonusAvtoGame());
        }
        // The pause button is usable only while pausEnable is 0, which PlayGameKey sets.
        if (pausEnable == 1) {
            _pause.interactable = false;
        
        }
        else {
            _pause.interactable = true;
        }
    }

    void PauseEnabled() {
        // A time scale of 0 also stops FixedUpdate and holds every WaitForSeconds in the
        // coroutines here.
        if (_pau== false) {
            Time.timeScale = 0;
        }
        else {
            Time.timeScale = 1;
        }
    }
    //Метод возращает данные о том какая платформа сейчас ближе всех к фигуре
    public GameObject PlatformEqual() {
        // Takes the registered platform with the smallest x among those whose spRand is not 0, so
        // with platforms at 10, 16.38 and 22.76 where the first is cleared, it returns the one at
        // 16.38. If every platform has spRand 0, it returns null and leaves
        // Current_Nearest_Platform as it was.
        GameObject targetE = null;
        var pointPosExtreme = float.MaxValue;//присваиваем сюда максимум

        foreach (TerrainPosicion t in TerrainPosicion.allPlatform) {
            if (t.spRand != 0) {
                if (t.gameObject.transform.position.x < pointPosExtreme) {
                    targetE = t.gameObject;
                    pointPosExtreme = t.gameObject.transform.position.x;
                }
            }
        }

        if (targetE != null) {
            Current_Nearest_Platform = targetE;
            return targetE;
        }
        else
            return null;
    }

    //Критическое предупреждение(При приближении к краю углу диего)
    IEnumerator CriticalPlatform() {
        // Clearing the flag first keeps Update from starting a second check during the 0.5 s wait.
        // The test is the straight-line distance from the hero to Current_Nearest_Platform.
        corCriticalPl = false;
        if (Mathf.Sqrt(Mathf.Pow(hiro.position.x - Current_Nearest_Platform.transform.position.x, 2) + Mathf.Pow(hiro.position.y - Current_Nearest_Platform.transform.position.y, 2)) < 5) {

            GameStop();



        }
        yield return new WaitForSeconds(0.5f);
        corCriticalPl = true;
    }
    /// <summary>
    /// Мой код генератора бекграунда
    /// </summary>
    /// <param name="instant"> определить не инстантризированый бекграунд</param>
    /// <param name="buffer"> определить источник из которого будет создаваться бекграунд</param>
    void BackgroundPoz(ref GameObject instant, GameObject buffer) {
        for (int i = 0; i < 3; i++) {
            float sizeFon = 53.31F;
            instant = (GameObject)Instantiate(buffer);
            instant.transform.position = new Vector2(-20f + (sizeFon * i), centrFon);
        }


    }


    /// <summary>
    /// Генерирует фигуры на кнопках
    /// </summary>
    public void ChengFigure() {
        // Slot 0 takes the nearest platform's picture, and PlatformEqual sets
        // Current_Nearest_Platform on the way. Slots 1 and 2 take distinct random decoys. The
        // button at buttonTrue shows slot 0, and the others show the decoys in order, so with
        // buttonTrue = 1 and slots {7, 3, 12}, button1 shows 3, button2 shows 7 and button3 shows
        // 12.
        ButtonImage[] btnImg = new ButtonImage[3];
        //Инитим реализатора метода для смены фигуры на кнопке
        btnImg[0] = button1.GetComponent<ButtonImage>();
        btnImg[1] = button2.GetComponent<ButtonImage>();
        btnImg[2] = button3.GetComponent<ButtonImage>();
        //платформа которая наиболее близока к хиро
        int eqPla = PlatformEqual().GetComponent<TerrainPosicion>().spRand;
        // массив в котором храняться данные о рандоме
        int[] platformButton = new int[3];
        //Присвоили спрайт ближайшей платформы первому элементу массива
        platformButton[0] = eqPla;
        //Первый элемент ноль по-этому начинаем со второго
        for (int i = 1; i < 3; i++) {
            //присваивание случайной фигуры согласно условию метода проверки
            int decoy;
            // A decoy may be 0, the plain picture, since the range starts at 0; drawing repeats
            // until CheckPlatform finds the value unused.
            do {
                //Очень важный код : до той поры пока найденный спрайт не будет совпадать с уже существующим происходит рандомизация
                decoy = UnityEngine.Random.Range(0, 29);
            } while (!CheckPlatform(platformButton, i, decoy));
            //присвоим его в массив
            platformButton[i] = decoy;
        }
        //Перемешиваем порядок появления кнопок на канвасе
        int nextDecoy = 1;
        for (int i = 0; i < 3; i++) {
            if (i == buttonTrue) btnImg[buttonTrue].ChangeImage(platformButton[0]);
            else {
                btnImg[i].ChangeImage(platformButton[nextDecoy]);
                nextDecoy++;
            }
        }

        //Проверка, на случай если подобрался одинаковый спрайт
        if (platformButton[0] == platformButton[1] || platformButton[0] == platformButton[2] || platformButton[2] == platformButton[1]) throw new Exception("Две одинаковые кнопки");
    }


    //Метод осуществляет проверку возможности появления вычисленного спрайта в массиве

    bool CheckPlatform(int[] mas, int n, int platform) {
        // Returns false if platform already sits in mas[0] to mas[n - 1]; with n = 2 and mas
        // starting {7, 3}, a draw of 3 is rejected and 12 accepted.
        for (int i = 0; i < n; i++) {
            //Если есть то возращает фолс
            if (mas[i] == platform) return false;
        }
        return true;
    }
    /// <summary>
    /// Can run more than once per round, because critical checks keep running after it. Each call
    /// stops any booster pass, shows the result panel and restart button, hides the answer buttons
    /// and clears DiegoPos.go, which also stops mainTaimer.
    /// </summary>
    void GameStop() {
        if (bonusAvto != null) StopCoroutine(bonusAvto);
        panelResultat.SetActive(true);
        DiegoPos.go = false;
        button1.SetActive(false);
        button2.SetActive(false);
        button3.SetActive(false);
        buttonRestart.SetActive(true);
        DiegoPos.animSpeed = 0.8F;
        _pause.interactable = false;
        //Блокирует запуск клипа Game Over когда скрипт разрушен
        if (corGameOver) {
            corGameOver = false;
            StartCoroutine(ClipGameOver());
        }

    }
    IEnumerator ClipGameOver() {
        // PlayClipAtPoint plays from its own temporary source, so the sound keeps playing if this
        // object goes away.
        AudioSource.PlayClipAtPoint(GamOve, transform.position, GamOveVolume);
        yield return null;

    }
    /// <summary>
    /// Метод отвечает за то что если нажата кнопка появляется окошко с картинкой часов
    /// </summary>
    /// <returns></returns>
    IEnumerator Klok() {
        // Locks the freeze button, steps the clock picture through timeSprite[0] to [8] at 3
        // seconds each (27 s of scaled time), then shows the first picture and unlocks the button;
        // timeSprite needs at least nine entries.
        clockBonusRef.GetComponent<Button>().interactable = false;
        for (int i = 0; i < 9; i++) {
            timeRenderer.sprite = timeSprite[i];
            yield return new WaitForSeconds(3f);
        }
        timeRenderer.sprite = timeSprite[0];
        clockBonusRef.GetComponent<Button>().interactable = true;
    }

    #region Код Трансформации Кнопок
    /// <summary>
    /// Before 15 s no button moves. Between 15 and 30 s all three bob together, and after 30 s the
    /// second moves against the other two. At exactly 15 or 30 s nothing moves, since both tests
    /// are strict.
    /// </summary>
    void TransformButton() {
        bool sostoianie = napravlenie;
        if (mainTaimer > 15 && mainTaimer < 30) {
            TransformButton(tranB1, sostoianie);
            TransformButton(tranB2, sostoianie);
            TransformButton(tranB3, sostoianie);
        }
        if (mainTaimer > 30) {
            TransformButton(tranB2, !sostoianie);//false выполняется
            TransformButton(tranB1, sostoianie);//true выполняется
            TransformButton(tranB3, sostoianie);//true выполняется
        }


    }

    /// <summary>
    /// Shared direction for all buttons: true moves toward point[1] and false toward point[0];
    /// Start sets it to false.
    /// </summary>
    bool napravlenie;

    /// <summary>
    /// All buttons move by the direction taken at the start of the frame; one that reaches its end
    /// point turns napravlenie away from that point, so the others follow from the next frame.
    /// MoveTowards returns the target exactly once it is in reach, so the == test can hit; speed
    /// is 3 units a second.
    /// </summary>
    void TransformButton(Transform butObj, bool sostoianie) {

        if (sostoianie) {
            butObj.position = Vector2.MoveTowards(butObj.position, new Vector2(butObj.position.x, point[1].position.y), 3f * Time.deltaTime);
            if (butObj.position.y == point[1].position.y) napravlenie = false;
        }
        else {
            butObj.position = Vector2.MoveTowards(butObj.position, new Vector2(butObj.position.x, point[0].position.y), 3f * Time.deltaTime);
            if (butObj.position.y == point[0].position.y) napravlenie = true;
        }

    }
    #endregion

    /// <summary>
    /// Бонус роста очков за количество пройденных платформ за единицу точно Splash
    /// Код бонусов роста очков за платформы и количество тайма
    /// </summary>
    /// <returns></returns>
    IEnumerator BonusAvtoGame() {
        // One booster pass hides the answer buttons and sets the hero's speeds to 10 and 3.2. If
        // the nearest platform lies within 18 units, it clears it with picture 0 and spRand 0,
        // shows the effect, drops a crystal and draws new pictures. After 0.5 s it sets timeKor
        // again, so Update can start the next pass.
        timeKor = false;
        // This TimeAvtoGame call also spends booster time.
        if (TimeAvtoGame()) timeSuprerP.enabled = true;
        timeSuprerP.gameObject.SetActive(true);
        //Выключить кнопки
        button1.SetActive(false);
        button2.SetActive(false);
        button3.SetActive(false);
        DiegoPos.diegoSpeed = 10.0F;
        DiegoPos.animSpeed = 3.2F;
        if (Vector2.Distance(hiro.position, Current_Nearest_Platform.transform.position) < 18f) {
            Current_Nearest_Platform.GetComponent<SpriteRenderer>().sprite = sp[0];
            GameObject effect = (GameObject)Instantiate(effectPlatform);
            effect.transform.position = new Vector2(Current_Nearest_Platform.transform.position.x, Current_Nearest_Platform.transform.position.y + 2);
            BonusKristal();
            // Setting spRand to 0 before ChengFigure makes PlatformEqual move on to the next
            // platform.
            Current_Nearest_Platform.GetComponent<TerrainPosicion>().spRand = 0;

            //Опять случайное число
            buttonTrue = UnityEngine.Random.Range(0, 3);
            // Генерируем кнопки по новой
            ChengFigure();

        }

        yield return new WaitForSeconds(0.5f);
        timeKor = true;

        //Если время закончилось
        if (!TimeAvtoGame()) {
            // Reached once the booster time is spent: it restores the base speeds 2.5 and 0.8 and
            // brings the buttons back.
            DiegoPos.diegoSpeed = 2.5F;
            DiegoPos.animSpeed = 0.8F;
            timeSuprerP.enabled = false;
            button1.SetActive(true);
            button2.SetActive(true);
            button3.SetActive(true);
            timeSuprerP.gameObject.SetActive(false);
        }


    }

    //таймер бонуса
    bool TimeAvtoGame() {
        // Each call with time left subtracts Time.deltaTime and shows the rest as a whole number;
        // Convert.ToInt32 rounds halves to even, so 2.5 shows 2 and 3.5 shows 4. At 0 or below, it
        // returns false and changes nothing.
        if (timeAvtoGame > 0) {
            /*Считает секунды*/
            timeAvtoGame -= Time.deltaTime;
            timeSuprerP.text = Convert.ToInt32(timeAvtoGame).ToString();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Spawns the crystal pickup 2.8 units above the current nearest platform.
    /// </summary>
    void BonusKristal() {
        //То кристал отображаемый в игре
        GameObject kristalBon = (GameObject)Instantiate(sabfir);
        kristalBon.transform.position = new Vector2(Current_Nearest_Platform.transform.position.x, Current_Nearest_Platform.transform.position.y + 2.8F);

    }
    //Использую рандом чтоб сгенерировать рандом бонус на платформе!
    void RandomBonus() {
        // Draws 0 to 59. Values 0 and 1 give a booster (2 in 60), 10 and 12 a crystal (2 in 60),
        // and 8, 9 and 11 a clock (3 in 60), and the other 53 values give money. Every pickup is
        // placed above Current_Nearest_Platform.
        int randBo = UnityEngine.Random.Range(0, 60);
        switch (randBo) {
            case 0: case 1:
                //Бустер
                GameObject booster = (GameObject)Instantiate(bonus);
                booster.transform.position = new Vector2(Current_Nearest_Platform.transform.position.x, Current_Nearest_Platform.transform.position.y + 3.8F);


                break;
            case 10: case 12:
                GameObject kristalBon = (GameObject)Instantiate(sabfir);
                kristalBon.transform.position = new Vector2(Current_Nearest_Platform.transform.position.x, Current_Nearest_Platform.transform.position.y + 2.8F);
                break;
            case 8: case 9: case 11:
                GameObject clock = (GameObject)Instantiate(clockBonus);
                clock.transform.position = new Vector2(Current_Nearest_Platform.transform.position.x, Current_Nearest_Platform.transform.position.y + 4);
                break;

            default:
                GameObject monyB = (GameObject)Instantiate(mony);
                monyB.transform.position = new Vector2(Current_Nearest_Platform.transform.position.x, Current_Nearest_Platform.transform.position.y + 3.8F);
                break;
        }




    }

    /// <summary>
    /// Очистка кеша каждые 15 секунд
    /// </summary>
    /// <returns></returns>
    IEnumerator ClearCache() {
        // Collects first, then keeps the flag set for 15 s of scaled time; Update starts the next
        // run when the flag clears, so pausing stretches the interval.
        clearCache = true;
        GC.Collect();
        yield return new WaitForSeconds(15);
        clearCache = false;

    }
    #region Кнопки Канваса
    /// <summary>
    /// Starts the round and also reverses what OnClicPause sets: the buttons, canvas, _pau,
    /// pausEnable and pause menu. ChengFigure needs an uncleared registered platform, so this must
    /// come after the platforms have run their Start.
    /// </summary>
    public void PlayGameKey() {
        button1.GetComponent<Button>().interactable = true;
        button2.GetComponent<Button>().interactable = true;
        button3.GetComponent<Button>().interactable = true;
        if (!mainCanvas.activeSelf) {
            mainCanvas.SetActive(true);
        }
        corCriticalPl = true;
        DiegoPos.go = true;
        //Случайный номер кнопки это означает под каким номером изначально будет нанесен спрайт с тегом True
        buttonTrue = UnityEngine.Random.Range(0, 3);
        ChengFigure();
        //Разрешаем паузу
        _pau = true;
        pausEnable = 0;//Кнопка паузы разблокируется 
        canvasPausMenu.SetActive(false);
        Destroy(GameObject.Find("Play"));
        AudioSource.PlayClipAtPoint(go, transform.position, goVolume);
        AudioSource.PlayClipAtPoint(click, transform.position, clickVolume);

    }
    /// <summary>
    /// Spends one stored freeze: counts it down, runs Klok and sets the hero's speeds back to the
    /// base 2.5 and 0.8, dropping the increments earned by correct answers. It does nothing when no
    /// freezes are stored.
    /// </summary>
    public void ClicFrozenButton() {
        AudioSource.PlayClipAtPoint(click, transform.position, clickVolume);
        if (clockCount != 0) {
            clockCount--;
            StartCoroutine(Klok());
            countClock.text = clockCount.ToString();
            DiegoPos.animSpeed = 0.8F;
            DiegoPos.diegoSpeed = 2.5F;
        }
    }
    /// <summary>
    /// Time freezes on the next Update, when PauseEnabled reads _pau; pausEnable 1 stops mainTaimer
    /// and locks the pause button.
    /// </summary>
    public void OnClicPause() {
        AudioSource.PlayClipAtPoint(click, transform.position, clickVolume);
        mainCanvas.SetActive(false);
        _pau = false;
        button1.GetComponent<Button>().interactable = false;
        button2.GetComponent<Button>().interactable = false;
        button3.GetComponent<Button>().interactable = false;
        canvasPausMenu.SetActive(true);
        pausEnable = 1;

    }
    //Кнопки управления
    public void ButtonControl(int control) {
        // control is the pressed button's index, 0 to 2. A match clears Current_Nearest_Platform,
        // spawns a random pickup above it and raises the hero's speeds by 0.2 and 0.05, and a miss
        // ends the round. Either way, buttonTrue is drawn again and new pictures follow.
        if (buttonTrue == control) {//Проверка на правильность выбранной кнопки
            corCriticalPl = true;
            Current_Nearest_Platform.GetComponent<SpriteRenderer>().sprite = sp[0];
            GameObject effect = (GameObject)Instantiate(effectPlatform);
            effect.transform.position = new Vector2(Current_Nearest_Platform.transform.position.x, Current_Nearest_Platform.transform.position.y + 2);
            // RandomBonus reads Current_Nearest_Platform, so it must run before ChengFigure picks
            // the next platform.
            RandomBonus();

            Current_Nearest_Platform.GetComponent<TerrainPosicion>().spRand = 0;

            DiegoPos.diegoSpeed += 0.2f;
            DiegoPos.animSpeed += 0.05f;
            AudioSource.PlayClipAtPoint(buttonAudioTrue, transform.position, buttonVolume);

        }
        else {
            GameStop();
        }
        //Опять случайное число
        buttonTrue = UnityEngine.Random.Range(0, 3);
        // Генерируем кнопки по новой
        ChengFigure();


    }
    /// <summary>
    /// Кнопка для рестарта
    /// </summary>
    public void KeyRestart() {
        // allPlatform is static, so it is cleared before the scene reloads, and the lines after
        // LoadLevel still run. countGameOver is static too, so it counts restarts across loads for
        // BannerShow.
        AudioSource.PlayClipAtPoint(click, transform.position, clickVolume);
        TerrainPosicion.allPlatform.Clear();
        Application.LoadLevel("Scene_1");
        pausEnable = 1;
        canvasPausMenu.SetActive(false);
        mainCanvas.SetActive(true);
        buttonRestart.SetActive(false);
        ReclamaShow.countGameOver++;
        reclama.BannerShow();

    }

    /// <summary>
    /// Works like KeyRestart for the menu scene, and also sets the freeze count, pause flags and
    /// score back and enables the sprite on the object named "Time".
    /// </summary>
    public void MainMenu() {
        AudioSource.PlayClipAtPoint(click, transform.position, clickVolume);
        clockCount = 0;
        TerrainPosicion.allPlatform.Clear();
        Application.LoadLevel("MainMenu");
        pausEnable = 1;
        _pau = true;
        ballsNum = 0;
        TerrainPosicion.allPlatform.Clear();
        canvasPausMenu.SetActive(false);
        mainCanvas.SetActive(true);
        GameObject.Find("Time").GetComponent<SpriteRenderer>().enabled = true;
    }
    #endregion
}

/// <summary>
/// Sets up Appodeal on Start and, after each restart, uses the static restart count to decide
/// whether to call show.
/// </summary>
public class ReclamaShow : MonoBehaviour {
    public static int countGameOver;

    void Start() {
        string appKey = "YOUR_APPODEAL_APP_KEY";
        Appodeal.disableLocationPermissionCheck();
        Appodeal.initialize(appKey, 255);
    }


    public void BannerShow() {
        // && binds tighter than ||, so below 15 every even count calls show(1), above 15 every
        // multiple of 4 does, and otherwise counts 3 and 7 call show(2). Thus 2 and 16 give
        // show(1), 3 gives show(2), and 15 and 18 call nothing.
        if (countGameOver < 15 && countGameOver % 2 == 0 || countGameOver > 15 && countGameOver % 4 == 0) {
            Appodeal.show(1);

        }
        else if (countGameOver == 3 || countGameOver == 7) {
            Appodeal.show(2);
        }

    }





}

/// <summary>
/// Copies the round's static counters into the result panel's texts on every frame, each with a "-
/// " prefix.
/// </summary>
public class Resultat : MonoBehaviour {

    public Text mony, kristal, avto, clock, score, timeGame;
	
	void Update () {
        ShowResultat();

    }

    void ShowResultat() {
        mony.text = "- " + Mony.mony.ToString();
        kristal.text = "- " + Mony.kristal.ToString();
        avto.text = "- " + Mony.avto.ToString();
        clock.text = "- " + Mony.clock.ToString();
        // ballsNum grows only through pickups in Mony: 40 per coin and 100 per crystal.
        score.text = "Score \n" + GeneraticTerrain.ballsNum.ToString();
        // Rounded to whole seconds, then minutes and the seconds left, unpadded: 125.4 gives "2 : 5",
        // 119.6 gives "2 : 0".
        float runTime = Mathf.Floor(GeneraticTerrain.mainTaimer + 0.5f);
        timeGame.text = "Time Game " + "\n" + Mathf.Floor(runTime / 60).ToString() + " : " + (runTime - (Mathf.Floor(runTime/60) * 60)).ToString("0");
    }
}

/// <summary>
/// Both handlers play the click clip after the call that loads the scene or quits.
/// </summary>
public class MainMenu : MonoBehaviour {

    public AudioClip click;
    public float clickVolume;
    public void ClicContinue() {
        Application.LoadLevel("Scene_1");
        AudioSource.PlayClipAtPoint(click, transform.position,clickVolume);
    }
    public void KeyQuit() {
        Application.Quit();
        AudioSource.PlayClipAtPoint(click, transform.position, clickVolume);
    }
}

/// <summary>
/// Sits on pickups. On any 2D collision, a pickup acts by its tag ("mony", "sab", "bon" or
/// "clock"), plays its clip and destroys itself. The static counters count pickups for the round
/// and are zeroed in GeneraticTerrain.Start.
/// </summary>
public class Mony : MonoBehaviour {
    Text countFroz, balls;
    GeneraticTerrain Gt;
    public AudioClip monyClip, KristalKlip, TimeKlip, speedClip;

    public static int kristal, mony, avto, clock;

    // Use this for initialization

    void Start () {
        // Takes the score and freeze-count texts from GeneraticTerrain on the object named "Main
        // Camera", so that object must exist when the pickup starts.
        Gt = GameObject.Find("Main Camera").GetComponent<GeneraticTerrain>();
        balls = Gt.balls;
        countFroz = Gt.countClock;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnCollisionEnter2D (Collision2D kol) {
        if (gameObject.tag == "mony") {
            AudioSource.PlayClipAtPoint(monyClip, transform.position, 0.5f);
            mony++;// то что показывает сколько сколько набрал за сессию монет
            GeneraticTerrain.ballsNum += 40;
            balls.text = GeneraticTerrain.ballsNum.ToString();
            Destroy(gameObject);



        }
        else if (gameObject.tag == "sab") {
            AudioSource.PlayClipAtPoint(KristalKlip, transform.position, 0.5f);
            kristal++;
            GeneraticTerrain.ballsNum += 100;
            balls.text = GeneraticTerrain.ballsNum.ToString();
            Destroy(gameObject);
        }

        else if (gameObject.tag == "bon") {
            AudioSource.PlayClipAtPoint(speedClip, transform.position, 0.5f);
            avto++;// то что показывает сколько набрал за сессию бустеров
            // A booster sets the countdown to 10 s rather than adding to it, and sets timeKor so
            // GeneraticTerrain.Update starts the automatic passes.
            GeneraticTerrain.timeAvtoGame=10;
            GeneraticTerrain.timeKor = true;
            Destroy(gameObject);

        }

        else if (gameObject.tag == "clock") {
            AudioSource.PlayClipAtPoint(TimeKlip, transform.position, 0.5f);
            clock++;
            // Stored freezes are spent by GeneraticTerrain.ClicFrozenButton.
            GeneraticTerrain.clockCount++;
            countFroz.text = GeneraticTerrain.clockCount.ToString();
            Destroy(gameObject);
        }


    }
}

/// <summary>
/// Spins this object about z at 55 degrees a second once more than 30 seconds of play have passed.
/// </summary>
public class ImgRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        RotateImage();
    }

    void RotateImage() {
        // Scaled by Time.deltaTime, so the spin stops while the time scale is 0 during a pause.
        if (GeneraticTerrain.mainTaimer > 30)  transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z + 55 * Time.deltaTime);
        
    }
}
