/*
 * Drives a scrollable level map. At startup it decodes each level's saved integer state from the
 * PlayerPrefs store into the LevelScript components, sizes the scroll range and scrolls to the
 * current level. Only levels inside a vertical band get a visual, taken from a fixed pool of
 * LevelGraphicScript objects that UpdateLevelGraphics hands out and reclaims as dragging, gliding
 * or GoTo move the map. Winning a level adds a star, writes the new state and schedules staggered
 * pop-up coroutines that enable or unlock follow-on levels, with map input blocked until
 * AllowInteractions or the help screen runs. Starting a level copies its data into ProfileManager,
 * prepares character objects and loads the game scene asynchronously behind a transition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PreviewLabs;
using System.IO;


using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Implements the drag interfaces so the event system routes pointer drags on this object to
/// OnBeginDrag, OnDrag and OnEndDrag. Update adds the glide and spring-back that happen between
/// drags.
/// </summary>
public class MapScript : MonoBehaviour, IEndDragHandler, IBeginDragHandler, IDragHandler
{
    public GameObject reminder;
    public Camera uiCam;

    public LevelScript[] levels;
    /// <summary>
    /// Cached RectTransform of each entry in levels, at the same index. It is filled in Start and
    /// read by every position test.
    /// </summary>
    RectTransform[] levelPositions;
    /// <summary>
    /// True while levels[i] holds a pooled graphic. UpdateLevelGraphics keeps it in step with
    /// levels[i].objectFromPool.
    /// </summary>
    bool[] levelVisible;
    int numberOfLevels;

    public CanvasGroup mapCanvas;
    // pool
    LevelGraphicScript[] levelPool;
    /// <summary>
    /// Size of the graphic pool, which caps how many levels can show at once. When the pool is
    /// empty, GetObjectFromPool returns null and that level stays hidden until a later pass.
    /// </summary>
    public int numberOfObjectsInPool;
    /// <summary>
    /// Index of the topmost free entry in levelPool, which is used as a stack.
    /// numberOfObjectsInPool - 1 means every graphic is free, and -1 means none is.
    /// </summary>
    int nextIndex;
    // level prefab
    public GameObject levelPrefab;

    /// <summary>
    /// Sound index passed to AudioCenter when an unlock pop-up plays.
    /// </summary>
    public int unlockNewLevelSFX = -1;    

    // level activate
    public Transform levelActivatePrefab;
    /// <summary>
    /// starsSprites and numberColors are indexed with the same clamped style index as levelStyles
    /// in UnlockLevelDelayed, so they need at least as many entries.
    /// </summary>
    public Sprite[] starsSprites;
    public Color[] numberColors;
    public Text levelActivateText;
    public Image levelActivateStyle;
    public Image levelActivateMask;
    public Image levelActivateLevTokenImage;
    public Image levelActivateStarHolder;
    public Image levelActivateAnimatedStar;
    public Sprite[] levelStyles;
    /// <summary>
    /// Animation on levelActivatePrefab, the single pop-up object that both delayed activation
    /// coroutines reparent onto the level they reveal.
    /// </summary>
    Animation levelActivateAnim;

    /// <summary>
    /// Added to timeToWait for each pop-up in LevelWon, so consecutive pop-ups on the shared object
    /// follow one another.
    /// </summary>
    public float levelActivateTime;
    public float levelAddStarTime;

    /// <summary>
    /// World position of the pop-up before any activation. It is put back here after each pop-up
    /// finishes.
    /// </summary>
    Vector3 oldActivatePosition;

    // level 
    int curLevel;
    /// <summary>
    /// Highest y among unlocked levels, set in Start. It starts at the field default of 0, so only
    /// positive positions raise it.
    /// </summary>
    float maxLevelPosition;

    public MenuManager menuMgr;
    public Menu dailyRewardMenu;
    public Menu rateAppMenu;
    public Menu popUpComingSoon;    
    public Menu startLevelMenu;

    TransitionScript transitionScript;
    bool continueToGame;
    public Menu transitionMenu; //trantision menu

    public Menu helpScreenMenu;
    public Menu mapUI;

    // movement variables
    public float targetSensitivity;
    /// <summary>
    /// targetSensitivity times the overshoot slow-down factor, recomputed on each drag event.
    /// </summary>
    float sensitivity;
    public float smoothTime;
    public float speedTreshold; // minimum speed map must move(in inertia) before stoping
    public float transferMomentumToSpeed; //propagate velocity to smooth movment edges

    /// <summary>
    /// Map velocity along y in units per second, measured in OnDrag as old y minus new y over the
    /// frame time. Update subtracts it, so the glide continues in the drag direction.
    /// </summary>
    float speed;
    /// <summary>
    /// Velocity state shared by every SmoothDamp call. It carries over from the glide into
    /// spring-back, which is why overshooting scales it instead of resetting it.
    /// </summary>
    float smoothSpeed;
    /// <summary>
    /// dragStart and dragEnd bound the visible window on y. When the map settles, mapStart must not
    /// rise above dragStart and mapEnd must not fall below dragEnd.
    /// </summary>
    public Transform dragStart;// dead zone
    public Transform dragEnd;
    public Transform mapStart;
    public Transform mapEnd;
    /// <summary>
    /// Extra height added above a level's y whenever mapEnd is moved to fit that level.
    /// </summary>
    public float levelOffset;
    /// <summary>
    /// Overshoot distance at which dragging stops moving the map at all; see OnDrag.
    /// </summary>
    public float elasticity;

    Transform thisTransform;
    /// <summary>
    /// moving gates all motion in Update, and inertia chooses between a free glide and a spring
    /// toward targetPosition.
    /// </summary>
    bool moving;
    bool inertia;
    /// <summary>
    /// Destination for spring-back and GoTo. The spring branch reads only its y.
    /// </summary>
    Vector3 targetPosition;

    /// <summary>
    /// Reference point that GoTo lines the chosen level up with.
    /// </summary>
    public Transform gotoHelper;

    // Level animations
    public Transform levelAnimationStart;
    public Transform levelAnimationEnd;

    // Texts
    public Text[] allTexts;

    // Color Swaping
    List<SpriteRenderer> charRenders;
    List<SpriteInfo> atlasSprites;
    public Texture2D atlasTexture;
    Sprite tempSprite;
    Color[] spritePixels;

    // first time behaviour
    public GameObject introEnemy;
    public GameObject introTiger;
    /// <summary>
    /// Handshake flag for FirstTime: TigerHit sets it and TigerDown clears it.
    /// </summary>
    bool tigerHit;

    /// PARTICLES
    public ParticleSystem particlesLevelWon;
    public GameObject particlesClearFilth;
    public GameObject particlesPlantFlowers;

    public float delayForClearParticles;
    public float delayClearAfterParticles;

    public float delayForFlowerParticles;
    public float delayFlowerAfterParticles;

    // characters behind castle
    List<CharactersOnMap> charactersOnMap;

    /// <summary>
    /// Level ID whose unlock sets ProfileManager.allowCharacterGrow. characterGrowUnlock mirrors
    /// that flag locally, so Start sets it at most once.
    /// </summary>
    string characterGrowUnlockLevelID;
    bool characterGrowUnlock;
    /// <summary>
    /// Set by TransitionIN. LoadAndStartLevel polls it before building the characters.
    /// </summary>
    bool transitionIn;
    GameObject musicHolder;
    public float fadeOutTime;

    /// <summary>
    /// Drag deltas move the map only while this is true. Update sets it from the vertical mouse
    /// travel since the press, and EnableMoveing forces it on.
    /// </summary>
    public bool enableMoveingMap = false;

    /// <summary>
    /// Points the transition canvas at the UI camera when that canvas exists, then fills the pool.
    /// Each clone is parented next to levelPrefab with its local layout kept (worldPositionStays
    /// false) and is handed this script and the style sprites. Awake runs before Start, so the pool
    /// is full before Start's first UpdateLevelGraphics.
    /// </summary>
    private void Awake()
    {
        Debug.Log("AAAAA" + ProfileManager.achivments[9]);
        GameObject transitionCanvasObj = GameObject.Find("TransitionCanvas");
        if (transitionCanvasObj != null)
        {
            transitionCanvasObj.GetComponent<Canvas>().worldCamera = uiCam;
        }

        levelPool = new LevelGraphicScript[numberOfObjectsInPool];
        for (int i = 0; i < numberOfObjectsInPool; i++)
        {
            GameObject clone = Instantiate(levelPrefab);
            clone.transform.SetParent(levelPrefab.transform.parent, false);
            levelPool[i] = clone.GetComponent<LevelGraphicScript>();
            levelPool[i].TransferParameters(this,levelStyles);
        }
        // The pool starts full, so the top free entry is the last slot.
        nextIndex = numberOfObjectsInPool - 1;
        levelActivateAnim = levelActivatePrefab.GetComponent<Animation>();
    }

    private void Start()
    {
        characterGrowUnlockLevelID = GlobalVariables.characterGrowUnlockLevelID;
        characterGrowUnlock = ProfileManager.allowCharacterGrow;
        transitionScript = transitionMenu.GetComponent<TransitionScript>();
        // Each persistent manager is instantiated from Resources only when no object of that name
        // is found, so re-entering the scene does not add a second copy.
        if (GameObject.Find("GlobalVariables") == null)
        {
            Instantiate((GameObject)Resources.Load("GlobalVariables"));
        }
        if (GameObject.Find("ProfileManager") == null)
        {
            Instantiate((GameObject)Resources.Load("ProfileManager"));
        }
        if (GameObject.Find("QuitManager") == null)
        {
            Instantiate((GameObject)Resources.Load("QuitManager"));
        }
        if (GameObject.Find("SoundManager") == null)
        {
            Instantiate((GameObject)Resources.Load("SoundManager"));
        }

        if (GameObject.Find("LanguageManager") == null)
        {
            Instantiate((GameObject)Resources.Load("LanguageManager"));
        }

        if (GameObject.Find("ZenvirixCMS") == null)
        {
            Instantiate((GameObject)Resources.Load("ZenvirixCMS"));
        }

        ChangeAllTexts();

        thisTransform = transform;
        oldActivatePosition = levelActivatePrefab.position;
        numberOfLevels = levels.Length;

        levelPositions = new RectTransform[numberOfLevels];
        levelVisible = new bool[numberOfLevels];

        curLevel = ProfileManager.curLevel;

        // A stored curLevel of -1 means no level was chosen. The loop below then picks the last
        // unlocked level in array order.
        bool curLevelToGreatest = curLevel == -1;

        // With no saved state for the first level, it is stored as 2 (unlocked, no stars) with a
        // zero score, so a fresh profile starts with one playable level.
        if (!PreviewLabs.PlayerPrefs.HasKey(levels[0].levelID))
        {
            Debug.Log("PRVI PUTPRVI PUTPRVI PUTPRVI PUTPRVI PUTPRVI PUTPRVI PUTPRVI PUTPRVI PUTPRVI PUT" + levels[0].levelID);
            PreviewLabs.PlayerPrefs.SetInt(levels[0].levelID, 2);
            PreviewLabs.PlayerPrefs.SetInt(levels[0].levelID + "_Score", 0);
            PreviewLabs.PlayerPrefs.Flush();
        }

        ProfileManager.achivments[18] = 0;
        charactersOnMap = new List<CharactersOnMap>();
        int tmpLevel = -1;
        Debug.Log("numberOfLevels "+ numberOfLevels);
        // The codes follow 2 + stars + 2 for a bonus level, the same formula LevelWon writes. A
        // first win on a plain level is 2+1 = 3, and a bonus level with two stars is 2+2+2 = 6.
        // Code 1 is enabled but hidden, and unknown values count as locked.
        for (int i = 0; i < numberOfLevels; i++)
        {
            switch (PreviewLabs.PlayerPrefs.GetInt(levels[i].levelID, 0))
            {
                case 0: // locked 
                    levels[i].isEnabled = false;
                    levels[i].isUnlocked = false;
                    levels[i].isBonus = false;
                    levels[i].starsNumber = 0;
                    break;
                case 1: // enabled not visible
                    levels[i].isEnabled = true;
                    levels[i].isUnlocked = false;
                    levels[i].isBonus = false;
                    levels[i].starsNumber = 0;
                    break;
                // This case leaves isBonus as it already was on the component.
                case 2: //unlocked
                    levels[i].isEnabled = true;
                    levels[i].isUnlocked = true;
                    levels[i].starsNumber = 0;
                    break;
                case 3: // won no bonus
                    levels[i].isEnabled = true;
                    levels[i].isUnlocked = true;
                    levels[i].isBonus = false;
                    levels[i].starsNumber = 1;
                    break;
                case 4: // bonus1
                    levels[i].isEnabled = true;
                    levels[i].isUnlocked = true;
                    levels[i].isBonus = true;
                    levels[i].starsNumber = 0;
                    break;
                case 5: // bonus2
                    levels[i].isEnabled = true;
                    levels[i].isUnlocked = true;
                    levels[i].isBonus = true;
                    levels[i].starsNumber = 1;
                    break;
                case 6: // bonus3
                    levels[i].isEnabled = true;
                    levels[i].isUnlocked = true;
                    levels[i].isBonus = true;
                    levels[i].starsNumber = 2;
                    break;
                case 7: // bonus4
                    levels[i].isEnabled = true;
                    levels[i].isUnlocked = true;
                    levels[i].isBonus = true;
                    levels[i].starsNumber = 3;
                    break;
                default: // locked
                    levels[i].isEnabled = false;
                    levels[i].isUnlocked = false;
                    levels[i].isBonus = false;
                    levels[i].starsNumber = 0;
                    break;
            }
            levelPositions[i] = levels[i].GetComponent<RectTransform>();
            levelVisible[i] = false;
            // find out the maximum height of the botom most level
            if (levels[i].isUnlocked)
            {
                if (maxLevelPosition < levelPositions[i].position.y)
                {
                    maxLevelPosition = levelPositions[i].position.y;
                }
            }

            // Only the first unlocked match sets the growth flag, because characterGrowUnlock then
            // blocks repeats.
            if(!characterGrowUnlock && levels[i].isUnlocked && levels[i].levelID == characterGrowUnlockLevelID)
            {
                ProfileManager.allowCharacterGrow = true;
                characterGrowUnlock = true;
            }

            if (levels[i].isUnlocked)
            {
                // Each unlocked level's levelID must parse as an integer, or int.Parse throws and
                // the rest of Start is skipped.
                tmpLevel = int.Parse(levels[i].levelID);
            }

            // Overwritten for each unlocked level, so curLevel ends on the last one in array
            // order.
            if (curLevelToGreatest && levels[i].isUnlocked)
            {
                curLevel = i;
            }
	
            // A won level shows its flowers and hides its filth, and every other level does the
            // reverse.
            bool filthFlowerFlag = levels[i].isUnlocked && levels[i].starsNumber > 0;

            for (int x = 0; x < levels[i].flowerPlanted.Length; x++)
            {
                Debug.Log(i);
                levels[i].flowerPlanted[x].SetActive(filthFlowerFlag);
            }
            for (int x = 0; x < levels[i].filthCleaned.Length; x++)
            {
                levels[i].filthCleaned[x].SetActive(!filthFlowerFlag);
            }
            // Characters are added and removed in level order, so a later won level can remove one
            // an earlier level added. Only the survivors are shown after the loop.
            if (filthFlowerFlag)
            {
                if(levels[i].activateCharacterOnMap != null)
                {
                    charactersOnMap.Add(levels[i].activateCharacterOnMap);
                }
                if(levels[i].deactivateCharacterOnMap != null && charactersOnMap.Contains(levels[i].deactivateCharacterOnMap))
                {
                    charactersOnMap.Remove(levels[i].deactivateCharacterOnMap);
                }
            }

            // Achievement slot 18 becomes the total star count over all levels, which is why it is
            // zeroed before the loop.
            ProfileManager.achivments[18] += levels[i].starsNumber;
            levels[i].hiScore = PreviewLabs.PlayerPrefs.GetInt(levels[i].levelID + "_Score", 0);
            levels[i].levelIndex = i;            
            // lotteryModifier is only raised, to the highest level value among unlocked levels,
            // and never lowered here.
            if(levels[i].isUnlocked && levels[i].level > ProfileManager.lotteryModifier)
            {
                ProfileManager.lotteryModifier = levels[i].level;
            }
        }

        for (int i = 0; i < charactersOnMap.Count; i++)
        {
            charactersOnMap[i].ShowCharacter();
        }                    
        //move map end for height of the last level so scrolling will accomodate last level
        Vector3 tmpPos = mapEnd.position;
        tmpPos.y = maxLevelPosition + levelOffset;
        // Keeps the scroll range at least as tall as the drag window. Example: mapStart 0,
        // dragStart 0, dragEnd 1000, top level 400 and offset 100 give 500. That is under 1000, so
        // mapEnd moves to 0 + 1000 - 0 = 1000.
        if (tmpPos.y - mapStart.position.y < dragEnd.position.y - dragStart.position.y)
        {
            tmpPos.y = mapStart.position.y + dragEnd.position.y - dragStart.position.y;
        }
        mapEnd.position = tmpPos;
        // Snaps straight to curLevel. It runs after mapEnd is final, so GoTo clamps against the
        // right bounds, and before UpdateLevelGraphics, so pooling sees the final positions.
        GoTo(curLevel, true);
        
        // A missing FirstTime key reads as 1, so a new or erased profile takes this branch once
        // and stores 0.
        if (PreviewLabs.PlayerPrefs.GetInt("FirstTime", 1) == 1)
        {
            PreviewLabs.PlayerPrefs.SetInt("FirstTime", 0);
            ProfileManager.SaveAtEndOfFrame();

            UpdateLevelGraphics(false);

            Destroy(introEnemy);
            Destroy(introTiger);
        }
        else
        {
            Destroy(introEnemy);
            Destroy(introTiger);
            UpdateLevelGraphics(false);
            // On returning visits, pending wins and unlocks are also replayed one frame later.
            StartCoroutine(NotFirstTime());
        }
        musicHolder = GameObject.Find("MusicMap");

        string showStartMap = PreviewLabs.PlayerPrefs.GetString("ShowStart");
        // The start action runs only when ads are shown, curLevel has reached
        // GlobalVariables.showAdsAfterLevel and ShowStart is stored as true. The key is then set
        // to false, so the action fires once per time it is set. bool.Parse runs only when the key
        // exists.
        if (!ProfileManager.hideAds && curLevel >= GlobalVariables.showAdsAfterLevel && PreviewLabs.PlayerPrefs.HasKey("ShowStart") && bool.Parse(showStartMap))
        {
            ZenvirixCMS.Instance.StartCMSAction(GlobalVariables.startCMSstring);
            PreviewLabs.PlayerPrefs.SetString("ShowStart", "false");
            PreviewLabs.PlayerPrefs.Flush();
        }

        ProfileManager.SaveProfile();
        // The reminder check runs after two seconds.
        StartCoroutine(ShowReminder(2));
    }

    /// <summary>
    /// Waits one frame, shows the map menu, plays a win flagged in ProfileManager through LevelWon,
    /// then walks every won level to catch up on levels it should have enabled or unlocked.
    /// </summary>
    IEnumerator NotFirstTime()
    {
        Debug.Log("NotFirstTime");
        // wait for all animations to be prepared
        yield return null;

        // if returned from scene that could have changed lvl state
        // try to show something funky to the player with lvl font
        menuMgr.ShowMenu(mapUI);
        if (ProfileManager.levelWon)
        {
            LevelWon(ProfileManager.curLevel);
            ProfileManager.CheckedLevelWon();
        }


        // activate new levels        

        for (int i = 0; i < levels.Length; i++)
        {
            if (levels[i].starsNumber > 0)
            { // level has been won
                // enable new levels
                for (int j = 0; j < levels[i].enableLevel.Length; j++)
                {
                    // Catches up on levels that a won level should have enabled or unlocked but
                    // have not been yet, for example after returning from a game scene. The saved
                    // state is read, as LevelWon saves its unlocks before their pop-ups show them.
                    if (PreviewLabs.PlayerPrefs.GetInt(levels[i].enableLevel[j].levelID, 0) < 1)
                    { // level is not visible
                        // Stored as 1 before the pop-up plays, so a later pass does not queue it
                        // again.
                        PreviewLabs.PlayerPrefs.SetInt(levels[i].enableLevel[j].levelID, 1);
                        ProfileManager.SaveAtEndOfFrame();
                        // after every unlock move the end of map accordingly
                        Vector3 tmpPos = mapEnd.position;
                        // mapEnd only moves up: it goes to the new level's y plus levelOffset only
                        // when that is higher than where it already is.
                        tmpPos.y = levelPositions[levels[i].enableLevel[j].levelIndex].position.y + levelOffset;
                        if (tmpPos.y > mapEnd.position.y)
                        {
                            mapEnd.position = tmpPos;
                        }
                        // All catch-up pop-ups start with no delay.
                        StartCoroutine(EnableLevelDelayed(0, levels[i].enableLevel[j].levelIndex));
                    }
                }
                // unlock new levels
                for (int j = 0; j < levels[i].activateLevel.Length; j++)
                {
                    // Below 2 means locked or only enabled. Levels already unlocked or won keep
                    // their state.
                    if (PreviewLabs.PlayerPrefs.GetInt(levels[i].activateLevel[j].levelID, 0) < 2)
                    {
                        PreviewLabs.PlayerPrefs.SetInt(levels[i].activateLevel[j].levelID, 2);
                        ProfileManager.SaveAtEndOfFrame();
                        // after every unlock move the end of map accordingly
                        Vector3 tmpPos = mapEnd.position;
                        tmpPos.y = levelPositions[levels[i].activateLevel[j].levelIndex].position.y + levelOffset;
                        if (tmpPos.y > mapEnd.position.y)
                        {
                            mapEnd.position = tmpPos;
                        }
                        StartCoroutine(UnlockLevelDelayed(0, levels[i].activateLevel[j].levelIndex));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Blocks map input and starts the intro enemy two seconds in. It then waits for TigerHit to
    /// set the flag, triggers the tiger's hit, waits for TigerDown to clear it, removes both intro
    /// objects and shows help screen 0.
    /// </summary>
    IEnumerator FirstTime()
    {
        Debug.Log("FirstTime");
        // lock the map
        mapCanvas.blocksRaycasts = false;

        yield return null;
        Animator enemyAnim = introEnemy.GetComponent<Animator>();
        Animator tigerAnim = introTiger.GetComponent<Animator>();

        yield return new WaitForSeconds(2);
        enemyAnim.SetTrigger("start");
        tigerHit = false;
        while (!tigerHit)
        {
            yield return null;
        }
        tigerAnim.SetTrigger("hit");
        while (tigerHit)
        {
            yield return null;
        }
        Destroy(introEnemy);
        Destroy(introTiger);

        ProfileManager.helpText = 0;
        StartCoroutine(ShowHelpDelayed(0));
    }

    /// <summary>
    /// Sets the flag that FirstTime waits on before it triggers the tiger's hit animation.
    /// </summary>
    public void TigerHit()
    {
        tigerHit = true;
    }

    /// <summary>
    /// Clears the flag, which lets FirstTime finish.
    /// </summary>
    public void TigerDown()
    {
        tigerHit = false;
    }

    public void ChangeAllTexts()
    {
        LanguageManager.ChangeTexts(allTexts);
    }

    /// <summary>
    /// In one loop, a shown level outside dragStart..dragEnd returns its graphic to the pool, and
    /// an unlocked hidden level strictly inside levelAnimationStart..levelAnimationEnd takes one. A
    /// level between the two bands keeps whatever it has. If the pool is empty, the level stays
    /// hidden and is retried on the next call, which happens every frame while the map moves or is
    /// dragged.
    /// </summary>
    void UpdateLevelGraphics(bool _withAnimation = true)
    {
        /* 
         * update view on screen
         */
        for (int i = 0; i < numberOfLevels; i++)
        {
            if (levelVisible[i])
            {
                if (levelPositions[i].position.y < dragStart.position.y || levelPositions[i].position.y > dragEnd.position.y)
                {// return to the pool
                    levelVisible[i] = false;
                    if (levels[i].objectFromPool != null)
                    {
                        levels[i].objectFromPool.ResetAnimations();
                        ReturnObjectInPool(levels[i].objectFromPool);
                        levels[i].objectFromPool = null;
                    }
                    // Skips the acquire test, so a level is never released and reacquired in the
                    // same call.
                    continue;
                }
            }
            if (!levelVisible[i] && levels[i].isUnlocked)
            {// needs to be visible and is unlocked
                if (levelPositions[i].position.y > levelAnimationStart.position.y)
                {
                    if (levelPositions[i].position.y < levelAnimationEnd.position.y)
                    {// has to become visible and is unlocked
                        LevelGraphicScript tempLevel = GetObjectFromPool();
                        if (tempLevel != null)
                        {// success assign levels
                            levelVisible[i] = true;                            
                            // Passing _withAnimation as false, as at startup and after pop-ups,
                            // makes graphics appear without their intro animation.
                            tempLevel.Initialise(levelPositions[i], levels[i].isBonus, levels[i].starsNumber, levels[i].levelID, i, _withAnimation,levels[i].levelStyle);
                            levels[i].objectFromPool = tempLevel;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Pushes a graphic back onto the pool stack. If the stack is already full, the graphic is not
    /// stored and only a log line is written.
    /// </summary>
    void ReturnObjectInPool(LevelGraphicScript _returningObject)
    {
        if (nextIndex < numberOfObjectsInPool - 1)
        {
            nextIndex++;
            levelPool[nextIndex] = _returningObject;
        }
        else
        {
            Debug.Log("doslo je do nekog strasnog problema pa se ne slaze broj objekata u pool-u");
        }
    }

    /// <summary>
    /// Pops the top free graphic and clears its slot. Returns null when nextIndex is -1.
    /// </summary>
    LevelGraphicScript GetObjectFromPool()
    {
        if (nextIndex > -1)
        {
            LevelGraphicScript tempLevel = levelPool[nextIndex];
            levelPool[nextIndex] = null;
            nextIndex--;
            return tempLevel;
        }
        return null;
    }

    /// <summary>
    /// Mouse position at the last press, used for the drag threshold.
    /// </summary>
    private Vector3 lastMousePos;
    // Update is called once per frame
    void Update()
    {

        // The map follows drags only after the pointer has moved more than 5% of the screen height
        // from the press point, for example 54 pixels on a 1080-pixel screen. Smaller moves, such
        // as a tap on a level, leave the map still.
        if (Input.GetMouseButtonDown(0))
        {
            lastMousePos = Input.mousePosition;
        }

        if (Input.GetMouseButton(0))
        {
            if (Mathf.Abs(lastMousePos.y - Input.mousePosition.y) > Screen.height * 0.05f)
            {
                enableMoveingMap = true;
            }
            else
            {
                enableMoveingMap = false;
            }
        }

        if (moving)
        {
            if (inertia)
            {
                // Speed decays toward zero using unscaled time, so the glide also runs while
                // timeScale is 0.
                speed = Mathf.SmoothDamp(speed, 0, ref smoothSpeed, smoothTime, Mathf.Infinity, Time.unscaledDeltaTime);
                Vector3 tempPos = thisTransform.position - Vector3.up * speed * Time.unscaledDeltaTime;
                thisTransform.position = tempPos;
                if (Mathf.Abs(speed) < speedTreshold)
                {
                    moving = false;
                    inertia = false;
                }
                // Overshooting either end during the glide switches to spring-back toward the
                // position that puts that edge back on its limit. Example: mapStart 30 above
                // dragStart gives a target of the current y minus 30. Scaling smoothSpeed by
                // transferMomentumToSpeed carries some glide momentum into the spring.
                if (mapStart.position.y > dragStart.position.y)
                {
                    inertia = false;
                    targetPosition = tempPos - Vector3.up * (mapStart.position.y - dragStart.position.y);
                    smoothSpeed *= transferMomentumToSpeed;
                }
                else if (mapEnd.position.y < dragEnd.position.y)
                {
                    inertia = false;
                    targetPosition = tempPos + Vector3.up * (dragEnd.position.y - mapEnd.position.y);
                    smoothSpeed *= transferMomentumToSpeed;
                }
            }
            else
            {
                Vector3 tempPos = thisTransform.position;
                // Springs toward targetPosition.y with a capped maximum speed. moving stays true
                // in this branch, so graphics keep updating until a new drag begins.
                tempPos.y = Mathf.SmoothDamp(tempPos.y, targetPosition.y, ref smoothSpeed, smoothTime, 25.1f, Time.unscaledDeltaTime);
                thisTransform.position = tempPos;
            }
            UpdateLevelGraphics();
        }
    }

    /// <summary>
    /// Stops any glide or spring so the drag takes direct control.
    /// </summary>
    public void OnBeginDrag(PointerEventData _data)
    {
        moving = false;
    }

    public void EnableMoveing()
    {
        enableMoveingMap = true;
    }
    /// <summary>
    /// Moves the map by the pointer delta times sensitivity, which weakens the further an end has
    /// been pulled past its limit. Example: elasticity 200 and mapStart 50 above dragStart give
    /// slowDown 1 - 50/200 = 0.75. At an overshoot of 200 or more it is 0 and the map stops
    /// following.
    /// </summary>
    public void OnDrag(PointerEventData _data)
    {

        if (enableMoveingMap)
        {
            float slowDown = 1;
            if (mapStart.position.y > dragStart.position.y)
            {
                slowDown = 1 - (mapStart.position.y - dragStart.position.y) / elasticity;
                if (slowDown < 0)
                {
                    slowDown = 0;
                }
            }
            else if (mapEnd.position.y < dragEnd.position.y)
            {
                slowDown = 1 - (dragEnd.position.y - mapEnd.position.y) / elasticity;
                if (slowDown < 0)
                {
                    slowDown = 0;
                }
            }
            sensitivity = targetSensitivity * slowDown;
            Vector3 tempPos = thisTransform.position + Vector3.up * sensitivity * _data.delta.y;

            // Velocity for the glide that OnEndDrag starts, with its sign set so that Update's
            // subtraction continues the drag direction.
            speed = (thisTransform.position.y - tempPos.y) / Time.unscaledDeltaTime;

            thisTransform.position = tempPos;

            UpdateLevelGraphics();
        }

    }

    /// <summary>
    /// Starts a glide, unless an end is already past its limit. In that case it springs back by
    /// exactly the overshoot.
    /// </summary>
    public void OnEndDrag(PointerEventData _data)
    {
        moving = true;
        inertia = true;
        // elasticity
        if (mapStart.position.y > dragStart.position.y)
        {
            inertia = false;
            targetPosition = thisTransform.position - Vector3.up * (mapStart.position.y - dragStart.position.y);
        }
        else if (mapEnd.position.y < dragEnd.position.y)
        {
            inertia = false;
            targetPosition = thisTransform.position + Vector3.up * (dragEnd.position.y - mapEnd.position.y);
        }

    }

    /// <summary>
    /// Moves the map so the level lines up with gotoHelper, clamped so neither end passes its
    /// limit. Example: a level at y 500 and helper at 100 give yChange -400. If mapEnd is at 300
    /// and dragEnd at 0, 300 - 400 falls below 0, so yChange becomes 0 - 300 = -300. Negative or
    /// out-of-range indices do nothing.
    /// </summary>
    public void GoTo(int _index, bool _spawn = false) // index of level
    {
        if (_index > -1)
        {
            if (_index < levelPositions.Length)
            {
                if (levelPositions[_index] != null)
                {
                    targetPosition = thisTransform.position;
                    float yChange = -levelPositions[_index].position.y + gotoHelper.position.y;
                    if (mapStart.position.y + yChange > dragStart.position.y)
                    {
                        yChange = dragStart.position.y - mapStart.position.y;
                    }
                    else if (mapEnd.position.y + yChange < dragEnd.position.y)
                    {
                        yChange = dragEnd.position.y - mapEnd.position.y;
                    }
                    targetPosition.y += yChange;
                    if (_spawn)
                    {
                        thisTransform.position = targetPosition;
                    }
                    else
                    {
                        // Update springs toward targetPosition only while inertia is false, which
                        // holds once a glide has ended or turned into spring-back.
                        moving = true;
                    }
                }
            }
        }
    }

    // user won level mid game 
    public void LevelWon(int index)
    {
        if (levels[index].starsNumber == 0 || (levels[index].isBonus && levels[index].starsNumber < 3))
        {
            // increase number of stars for one
            float timeToWait = 0;

            mapCanvas.blocksRaycasts = false;

            // Relies on the level currently holding a pooled graphic.
            levels[index].objectFromPool.AddStar(levels[index].starsNumber);
            ParticleSystem tmp = Instantiate(particlesLevelWon);
            tmp.gameObject.AddComponent<ParticleSystemAutoDestroy>();
            tmp.transform.position = levels[index].transform.position;

            timeToWait += levelAddStarTime;
            levels[index].starsNumber++;

            // The stored code is 2 + stars + 2 if bonus: a first win on a plain level gives 3, and
            // a bonus level reaching two stars gives 2+2+2 = 6. These match the values Start
            // decodes.
            int levelState = 2; // unlocked
            levelState += levels[index].starsNumber;
            levelState += levels[index].isBonus ? 2 : 0;

            PreviewLabs.PlayerPrefs.SetInt(levels[index].levelID, levelState);
            ProfileManager.SaveAtEndOfFrame();

            bool showHelp = false;
            // Map changes, unlocks and help follow only the first star. Later bonus stars only
            // save the new count.
            if (levels[index].starsNumber == 1)
            {                

                // Grow Trees
                if(levels[index].activateCharacterOnMap != null)
                {
                    levels[index].activateCharacterOnMap.ShowCharacter();
                }
                if (levels[index].deactivateCharacterOnMap != null)
                {
                    levels[index].deactivateCharacterOnMap.ClearCharacter();
                }
                // enable new levels
                for (int i = 0; i < levels[index].enableLevel.Length; i++)
                {
                    // A level already unlocked or won through another path keeps its state.
                    if (PreviewLabs.PlayerPrefs.GetInt(levels[index].enableLevel[i].levelID, 0) < 1)
                    {
                        PreviewLabs.PlayerPrefs.SetInt(levels[index].enableLevel[i].levelID, 1);
                    }
                    ProfileManager.SaveAtEndOfFrame();                    
                    // after every unlock move the end of map accordingly
                    Vector3 tmpPos = mapEnd.position;
                    tmpPos.y = levelPositions[levels[index].enableLevel[i].levelIndex].position.y + levelOffset;
                    if (tmpPos.y > mapEnd.position.y)
                    {
                        mapEnd.position = tmpPos;

                    }
                    // Delay example: levelAddStarTime 1 and levelActivateTime 2, with two enabled
                    // levels and one unlocked, give pop-ups at 1, 3 and 5 seconds and the final
                    // step at 7.
                    StartCoroutine(EnableLevelDelayed(timeToWait, levels[index].enableLevel[i].levelIndex));
                    timeToWait += levelActivateTime;
                }

                // unlock new levels
                for (int i = 0; i < levels[index].activateLevel.Length; i++)
                {
                    // Reaching the growth level here sets the flag even if that level was already
                    // unlocked.
                    if (levels[index].activateLevel[i].levelID == characterGrowUnlockLevelID)
                    {
                        ProfileManager.allowCharacterGrow = true;
                    }

                    if (PreviewLabs.PlayerPrefs.GetInt(levels[index].activateLevel[i].levelID, 0) < 2)
                    {
                        PreviewLabs.PlayerPrefs.SetInt(levels[index].activateLevel[i].levelID, 2);
                    }
                    ProfileManager.SaveAtEndOfFrame();                    
                    Vector3 tmpPos = mapEnd.position;
                    tmpPos.y = levelPositions[levels[index].activateLevel[i].levelIndex].position.y + levelOffset;
                    if (tmpPos.y > mapEnd.position.y)
                    {
                        mapEnd.position = tmpPos;
                    }

                    StartCoroutine(UnlockLevelDelayed(timeToWait, levels[index].activateLevel[i].levelIndex));
                    timeToWait += levelActivateTime;
                }

                // unlock bonus
                for (int i = 0; i < levels[index].enableBonusForLevel.Length; i++)
                {
                    LevelScript tmpLevelScript = levels[index].enableBonusForLevel[i];
                    // The bonus target is stored as 4 plus its current stars, meaning bonus with
                    // the same star count. Its flags change at once, without a pop-up.
                    PreviewLabs.PlayerPrefs.SetInt(tmpLevelScript.levelID, 4 + tmpLevelScript.starsNumber);
                    ProfileManager.SaveAtEndOfFrame();                    
                    tmpLevelScript.isEnabled = true;
                    tmpLevelScript.isUnlocked = true;
                    tmpLevelScript.isBonus = true;
                    // update level graphic scrips so it will have a visual representation
                    if (tmpLevelScript.objectFromPool != null)
                    {
                        tmpLevelScript.objectFromPool.ActivateBonus();
                    }
                }

                // Nature effects run on their own timers, separate from timeToWait.
                if (levels[index].filthCleaned.Length > 0)
                {// activate nature for this lvl
                    StartCoroutine(CleanFilth(index));
                }
                if (levels[index].flowerPlanted.Length > 0)
                { // activate nature for this lvl
                    StartCoroutine(PlantFlowers(index));
                }


                // show help popup
                if (levels[index].helpAfterLevelID != -1)
                {
                    showHelp = true;
                    ProfileManager.helpText = levels[index].helpAfterLevelID;
                }
            }
            if (showHelp)
            {
                StartCoroutine(ShowHelpDelayed(timeToWait));
            }
            else
            {
                StartCoroutine(AllowInteractions(timeToWait));
            }
        }
    }

    /// <summary>
    /// After the delay, shows the reminder object only when evo1 exceeds 2000 and curLevel is
    /// between 22 and 99. Otherwise it ends at once.
    /// </summary>
    IEnumerator ShowReminder(float _delay)
    {
        Debug.Log("EVO1 "+ ProfileManager.evo1);
        Debug.Log("curLevel " + curLevel);
        if (ProfileManager.evo1 > 2000 && curLevel > 21 && curLevel < 100)
        {
            yield return new WaitForSeconds(_delay);
            reminder.SetActive(true);
        }
    }


    // nature animations
    IEnumerator PlantFlowers(int _levelIndex)
    {
        yield return new WaitForSeconds(delayForFlowerParticles);
        for (int i = 0; i < levels[_levelIndex].flowerPlanted.Length; i++)
        {
            GameObject tempObj = Instantiate(particlesPlantFlowers);
            tempObj.AddComponent<ParticleSystemAutoDestroy>();
            tempObj.transform.position = levels[_levelIndex].flowerPlanted[i].transform.position;
        }

        yield return new WaitForSeconds(delayFlowerAfterParticles);
        for (int i = 0; i < levels[_levelIndex].flowerPlanted.Length; i++)
        {
            levels[_levelIndex].flowerPlanted[i].SetActive(true);
        }
    }

    IEnumerator CleanFilth(int _levelIndex)
    {
        yield return new WaitForSeconds(delayForClearParticles);
        for (int i = 0; i < levels[_levelIndex].filthCleaned.Length; i++)
        {
            GameObject tempObj = Instantiate(particlesClearFilth);
            tempObj.AddComponent<ParticleSystemAutoDestroy>();
            tempObj.transform.position = levels[_levelIndex].filthCleaned[i].transform.position;
        }

        yield return new WaitForSeconds(delayClearAfterParticles);
        for (int i = 0; i < levels[_levelIndex].filthCleaned.Length; i++)
        {
            levels[_levelIndex].filthCleaned[i].SetActive(false);
        }
    }


    // level activate delayed
    IEnumerator EnableLevelDelayed(float _delay, int _index)
    {
        yield return new WaitForSeconds(_delay);
        GoTo(_index);
        // Rewind, Sample and Stop apply the first frame, so the pop-up does not show a leftover
        // pose when it is moved.
        levelActivateAnim.Rewind();
        levelActivateAnim.Sample();
        levelActivateAnim.Stop();
        // set new level to pop up over old level
        levelActivatePrefab.SetParent(levelPositions[_index]);
        levelActivatePrefab.localPosition = Vector3.zero;
        levelActivateText.text = levels[_index].levelID;

        levelActivateAnim.Play();
        yield return null;
        while (levelActivateAnim.isPlaying)
        {
            yield return null;
        }
        // after level pop has played
        levels[_index].isEnabled = true;
        UpdateLevelGraphics(false);
        levelActivatePrefab.position = oldActivatePosition;
    }

    /// <summary>
    /// Same sequence as EnableLevelDelayed, adding a sound and the level's style on the pop-up. The
    /// level is also marked unlocked at the end, so UpdateLevelGraphics can give it a graphic.
    /// </summary>
    IEnumerator UnlockLevelDelayed(float _delay, int _index)
    {
        yield return new WaitForSeconds(_delay);

        AudioCenter.instance.PlaySFX(this.unlockNewLevelSFX);

        GoTo(_index);
        levelActivateAnim.Rewind();
        levelActivateAnim.Sample();
        levelActivateAnim.Stop();
        // prebaci stil na odgovarajuci broj
        
        int levelStyle = levels[_index].levelStyle;
        // ako je stil izvan opsega palete stilova idi na prvi levelStyle
        if (levelStyle > levelStyles.Length - 1)
        {
            levelStyle = 0;
        }
        // set new level to pop up over old level
        levelActivatePrefab.SetParent(levelPositions[_index]);
        levelActivatePrefab.localPosition = Vector3.zero;
        levelActivateText.text = levels[_index].levelID;

        // numberColors and starsSprites are indexed with the clamped style, so they need as many
        // entries as levelStyles.
        levelActivateText.color = numberColors[levelStyle];
        levelActivateStyle.sprite = levelStyles[levelStyle];
        levelActivateMask.sprite = levelStyles[levelStyle];
        levelActivateLevTokenImage.sprite = levelStyles[levelStyle];
        levelActivateStarHolder.sprite = starsSprites[levelStyle];
        levelActivateAnimatedStar.sprite = starsSprites[levelStyle];

        levelActivateAnim.Play();
        yield return null;
        while (levelActivateAnim.isPlaying)
        {
            yield return null;
        }
        // after level pop has played
        levels[_index].isEnabled = true;
        levels[_index].isUnlocked = true;
        UpdateLevelGraphics(false);
        levelActivatePrefab.position = oldActivatePosition;
    }


    IEnumerator ShowHelpDelayed(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        menuMgr.ShowMenu(helpScreenMenu);
    }

    /// <summary>
    /// Returns to the map menu, refreshes graphics with animation and restores input through
    /// AllowInteractions with no delay.
    /// </summary>
    public void CloseHelp()
    {
        menuMgr.ShowMenu(mapUI);
        UpdateLevelGraphics();
        StartCoroutine(AllowInteractions(0));
    }

    /// <summary>
    /// Public entry point to AllowInteractions with no delay.
    /// </summary>
    public void AllowInteraction()
    {
        StartCoroutine(AllowInteractions(0));
    }

    /// <summary>
    /// After the delay, re-enables map input. When a current level is set, it shows at most one
    /// pop-up: the daily reward if one is due, else the rate menu at level 15 or at 30, 40 and so
    /// on, else the coming-soon menu on level ID 200 if it has not been shown.
    /// </summary>
    IEnumerator AllowInteractions(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        mapCanvas.blocksRaycasts = true;
        if (ProfileManager.curLevel != -1)
        {
            int tempDaily = ProfileManager.GetDailyReward();
            if (tempDaily > -1)
            {// show daily reward
                menuMgr.ShowMenuOnTop(dailyRewardMenu);
            }
            else
            {
                if (!ProfileManager.hideRate)
                {// don't show rate anymore
                    if (ProfileManager.curLevel == 15 || (ProfileManager.curLevel > 20 && ProfileManager.curLevel % 10 == 0))
                    {// rate app every 10 levels after 20
                        // show rate app menu
                        menuMgr.ShowMenuOnTop(rateAppMenu);
                        yield break;
                    }
                }
                if (ProfileManager.curLevelID == "200" && !ProfileManager.showedCommingSoon)
                {
                    // show pop up comming soon bonus levels
                    menuMgr.ShowMenuOnTop(popUpComingSoon);
                }
            }
        }
    }

    /// <summary>
    /// Copies the chosen level's data into ProfileManager for the start menu and the game scene.
    /// Loading begins only when PustiNivo is called.
    /// </summary>
    public void StartLevel(int _index)
    {
        curLevel = _index;
        ProfileManager.curLevel = curLevel;
        ProfileManager.curLevelID = levels[curLevel].levelID;
        ProfileManager.starsNumber = levels[curLevel].starsNumber;
        ProfileManager.curLevelLotteryModifier = levels[curLevel].level;
        ProfileManager.characterToUnlock = levels[curLevel].characterToUnlock;
        ProfileManager.bonusEnabled = levels[curLevel].isBonus;
        menuMgr.ShowMenu(startLevelMenu);
    }

    /// <summary>
    /// Starts LoadAndStartLevel.
    /// </summary>
    public void PustiNivo()
    {
        StartCoroutine(LoadAndStartLevel());
    }

    /// <summary>
    /// Disables quitting, shows the transition and waits for TransitionIN. It then builds the
    /// equipped characters' tool objects, loads GameScene in the background and activates it once
    /// loading and the minimum wait are both done.
    /// </summary>
    IEnumerator LoadAndStartLevel()
    {
        QuitManager.quitEnabled = false;
        // start transition
        menuMgr.ShowMenu(transitionMenu);
        transitionScript.levelNumber.text = ProfileManager.curLevelID.ToString();
        transitionIn = false;
        while (!transitionIn)
        {
            yield return null;
        }

        // Started by name. It sets continueToGame after 2.5 seconds, the minimum time before the
        // scene may activate.
        StartCoroutine("WaitWithLoad", 2.5f);

        charRenders = new List<SpriteRenderer>();
        // Slots 1 to 5 of usedChars are processed and slot 0 is skipped. A value of -1 marks an
        // empty slot.
        for (int i = 1; i < 6; i++) {
            int characterIndex = ProfileManager.usedChars[i];
            if (characterIndex != -1) {
                    
                int charLvl = ProfileManager.characters[characterIndex].charLvl;
                // The stage is charLvl / levelsPerEvolution, capped at 4. For example, with 10
                // levels per evolution, level 25 gives stage 2 and the third sprite set. Stages 3
                // and 4 share the fourth set.
                int charStageColor = charLvl / GlobalVariables.levelsPerEvolution;
                if(charStageColor > 4)
                {
                    charStageColor = 4;
                }
                GameObject charObj = Instantiate(Resources.Load("InventoryTools", typeof(GameObject))) as GameObject;
                Debug.Log("characterIndex = " + characterIndex);
                Sprite temp = new Sprite();
                charObj.name = "InventoryTools_" + characterIndex;
                if (charStageColor == 0) {
                    temp = GlobalVariables.inventoryToolsL1 ["InventoryTools1_" + characterIndex];
                }
                if (charStageColor == 1) {
                    temp = GlobalVariables.inventoryToolsL2 ["InventoryTools2_" + characterIndex];
                }
                if (charStageColor == 2) {
                    temp = GlobalVariables.inventoryToolsL3 ["InventoryTools3_" + characterIndex];
                }
                if (charStageColor == 3 || charStageColor ==4 ) {

                        
                    temp = GlobalVariables.inventoryToolsL4 ["InventoryTools4_" + characterIndex];
                        
                }
                charObj.transform.GetChild (0).GetChild (0).GetComponent <SpriteRenderer> ().sprite = temp;

                charObj.SetActive (true);	
                // Parented under ProfileManager.activeTransform and kept in
                // preparedCharacterObjects, where other code can reach them.
                charObj.transform.SetParent (ProfileManager.activeTransform);
                ProfileManager.preparedCharacterObjects [i] = charObj;

                charRenders.AddRange(charObj.GetComponentsInChildren<SpriteRenderer>(true));

                yield return null;
            }
        }
        yield return new WaitForSeconds(0.5f);
        string levelToLoad = "GameScene";
        ProfileManager.previousScene = "MapScene";
        // With allowSceneActivation false, Unity's async load stops at progress 0.9. The loop
        // therefore waits for that value and for continueToGame.
        AsyncOperation async = Application.LoadLevelAsync(levelToLoad);
        async.allowSceneActivation = false;
        continueToGame = false;
        do
        {
            transitionScript.UpdateFillBar(async.progress);
            yield return null;
        } while (async.progress < 0.9f || !continueToGame);

        transitionScript.UpdateFillBar(1);
        transitionScript.IntroOut(0.5f);

        if (musicHolder != null)
        {
            MusicFade musicFade = musicHolder.GetComponent<MusicFade>();
            if(musicFade != null)
            {
                musicFade.FadeOut(fadeOutTime);
            }
            
        }

        // Activation follows right after the music fade starts, not after it ends.
        async.allowSceneActivation = true;
    }

    public void TransitionIN()
    {
        transitionIn = true;
    }

    /// <summary>
    /// Sets continueToGame after secs seconds unless it is already set.
    /// </summary>
    IEnumerator WaitWithLoad(float secs)
    {
        yield return new WaitForSeconds(secs);
        if (!continueToGame)
        {
            continueToGame = true;
        }
    }


    /// <summary>
    /// Zeroes the state and score of every level, then marks the level with ID "1" unlocked.
    /// In-memory flags are not touched here. Deleting FirstTime makes the next Start take the
    /// first-time branch.
    /// </summary>
    public void EraseAllLevelsData()
    {
        for (int i = levels.Length - 1; i > -1; i--)
        {
            PreviewLabs.PlayerPrefs.SetInt(levels[i].levelID, 0);
            PreviewLabs.PlayerPrefs.SetInt(levels[i].levelID + "_Score", 0);
        }
        PreviewLabs.PlayerPrefs.SetInt("1", 2);
        PreviewLabs.PlayerPrefs.SetInt("1_Score", 0);
        ProfileManager.SaveAtEndOfFrame();
        PreviewLabs.PlayerPrefs.DeleteKey("FirstTime");
    }

    /// <summary>
    /// Marks the first 200 entries of levels unlocked, both in memory and in the store, and expects
    /// at least that many entries. It then moves mapEnd to the last level plus levelOffset.
    /// </summary>
    public void UnlockAllLevels()
    {
        for (int i = 0; i < 200; i++)
        {
            levels[i].isEnabled = true;
            levels[i].isUnlocked = true;
            PreviewLabs.PlayerPrefs.SetInt(levels[i].levelID, 2);
        }
        ProfileManager.SaveAtEndOfFrame();
        UpdateLevelGraphics();
        mapEnd.position = levelPositions[levels.Length - 1].position + Vector3.up * levelOffset;
    }

    public void UnlockRandomChar()
    {
        // Random.Range with ints excludes the maximum, so the index runs from 0 to numberOfChars -
        // 1.
        ProfileManager.characters[UnityEngine.Random.Range(0, GlobalVariables.numberOfChars)].charUnlocked = true;
    }

    public void AddMoreCoins()
    {
        ProfileManager.addCoins(100000);
    }

    public void AddMoreDiamods()
    {
        ProfileManager.AddDiamonds(100);
    }

    /// <summary>
    /// Clears the whole store and writes it out at once.
    /// </summary>
    public void RemovePlayerPrefs()
    {
        PreviewLabs.PlayerPrefs.DeleteAll();
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void SmanjiZa1AP()
    {
        ProfileManager.subtractAP(1);
    }

    /// <summary>
    /// Resets every character to locked at level 1, then unlocks character 0 and saves.
    /// </summary>
    public void ResetAllChars()
    {
        for (int i = 0; i < GlobalVariables.numberOfChars; i++)
        {
            ProfileManager.characters[i].charUnlocked = false;
            ProfileManager.characters[i].charLvl = 1;
        }
        ProfileManager.characters[0].charUnlocked = true;
        ProfileManager.SaveCharacters();
    }

    /// <summary>
    /// Writes two lines per level to Levels.txt: the state code and the high score. The code is
    /// enabled + unlocked + 2 if bonus + stars, the same numbers Start reads. An enabled hidden
    /// level writes 1, a won plain level 1+1+1 = 3, and a bonus level with three stars 1+1+2+3 = 7.
    /// </summary>
    public void SaveGame()
    {
        ProfileManager.SaveOrLoadGame(true);
        string savePath = Application.persistentDataPath + "/Levels.txt";
        using (StreamWriter sw = File.CreateText(savePath))
        {
            for (int i = 0; i < levels.Length; i++)
            {
                int data = 0;
                data += levels[i].isEnabled ? 1 : 0;
                data += levels[i].isUnlocked ? 1 : 0;
                data += levels[i].isBonus ? 2 : 0;
                data += levels[i].starsNumber;

                sw.WriteLine(data.ToString());
                sw.WriteLine(levels[i].hiScore);
            }
        }
    }

    /// <summary>
    /// Reads the state and score pairs back in level order, applies each code to the flags and the
    /// store, and refreshes graphics. Once ReadLine returns null, the remaining levels keep their
    /// current state. A missing file leaves level state untouched, and a non-numeric line makes
    /// int.Parse throw.
    /// </summary>
    public void LoadGame()
    {
        // load character && map data from persistant path
        ProfileManager.SaveOrLoadGame(false);

        // load map data from persistant path
        string savePath = Application.persistentDataPath + "/Levels.txt";

        if (File.Exists(savePath))
        {
            using (StreamReader sr = File.OpenText(savePath))
            {
                for (int i = 0; i < levels.Length; i++)
                {
                    string temp = sr.ReadLine();
                    if (temp != null)
                    {
                        int data = int.Parse(temp);
                        switch (data)
                        {
                            case 0: // locked 
                                levels[i].isEnabled = false;
                                levels[i].isUnlocked = false;
                                levels[i].isBonus = false;
                                levels[i].starsNumber = 0;
                                break;
                            case 1: // enabled not visible
                                levels[i].isEnabled = true;
                                levels[i].isUnlocked = false;
                                levels[i].isBonus = false;
                                levels[i].starsNumber = 0;
                                break;
                            case 2: //unlocked
                                levels[i].isEnabled = true;
                                levels[i].isUnlocked = true;
                                levels[i].starsNumber = 0;
                                break;
                            case 3: // won no bonus
                                levels[i].isEnabled = true;
                                levels[i].isUnlocked = true;
                                levels[i].isBonus = false;
                                levels[i].starsNumber = 1;
                                break;
                            case 4: // bonus1
                                levels[i].isEnabled = true;
                                levels[i].isUnlocked = true;
                                levels[i].isBonus = true;
                                levels[i].starsNumber = 0;
                                break;
                            case 5: // bonus2
                                levels[i].isEnabled = true;
                                levels[i].isUnlocked = true;
                                levels[i].isBonus = true;
                                levels[i].starsNumber = 1;
                                break;
                            case 6: // bonus3
                                levels[i].isEnabled = true;
                                levels[i].isUnlocked = true;
                                levels[i].isBonus = true;
                                levels[i].starsNumber = 2;
                                break;
                            case 7: // bonus4
                                levels[i].isEnabled = true;
                                levels[i].isUnlocked = true;
                                levels[i].isBonus = true;
                                levels[i].starsNumber = 3;
                                break;
                            default: // locked
                                levels[i].isEnabled = false;
                                levels[i].isUnlocked = false;
                                levels[i].isBonus = false;
                                levels[i].starsNumber = 0;
                                break;
                        }

                        PreviewLabs.PlayerPrefs.SetInt(levels[i].levelID, data);
                        // Reads the score line that pairs with the state line just decoded.
                        levels[i].hiScore = int.Parse(sr.ReadLine());
                    }
                }
            }
            ProfileManager.SaveAtEndOfFrame();
            UpdateLevelGraphics();
        }
    }
}
