/*
 * Runs one session of a tile-pairing board game: a grid of item types with an empty one-cell
 * border, where two tiles of the same type are removed when a path of at most three straight
 * segments through empty cells joins them. Level setup copies a LevelDetail, fills paired types,
 * then shuffles them or reloads a board saved in PlayerPrefs, and creates one item object per tile
 * whose name carries the type. A click goes through SelectOneItem, CheckPath and checkTwoPoint,
 * whose helpers record the path corners in pathResult for ShowPath. The pair is then scored,
 * cleared from the map and its objects, optionally compacted in the level's direction, and
 * followed by a delayed win check. Update runs the countdown and, three seconds after a match,
 * reshuffles if no pair can be joined; hints, swaps, pause, failure, completion and game over each
 * open their window, update saved progress and may show ads.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Game play.
/// </summary>
public class GamePlay : MonoBehaviour {
    /// <summary>
    /// Value held by map cells with no tile, including the whole border ring; path checks treat any
    /// value above it as blocking, so tile types must be zero or more.
    /// </summary>
    private const int DEFAULT_MIN = -1;

    /// <summary>
    /// Seconds used for several delays: the no-moves check after a match, the win check, the
    /// recheck after a swap, and, divided by ten, how long a drawn path stays visible.
    /// </summary>
    private const int TIME_RESEARCH = 3;

	/// <summary>
	/// Assigned in Start, so it stays null until the first Start has run.
	/// </summary>
	public static GamePlay instance;
    /// <summary>
    /// Pixel size of one cell. DrawMap resets it to 100 and recomputes it for the level, and
    /// ShowPath reads the computed value so path markers line up with the tiles.
    /// </summary>
    private float CellWidth = 100;
    private float CellHeight = 100;

    /// <summary>
    /// Index into listLevel of the level that CreateNewLevel builds. LoadGame sets it from the
    /// saved PassLevel, and SetCurrentLevel overwrites it with the level number it loads.
    /// </summary>
    public int idxTestLevel;

    public HUDGame hudGame;
    public CompletedGame completedGame;
    public FailedGame failedGame;
    public PauseGame pausedGame;
    public GameOver overGame;

    public GameObject loadingWindow;
    /// <summary>
    /// Working copy made by SetCurrentLevel; its row and col include the border, and map is indexed
    /// as map[row][col].
    /// </summary>
    private LevelDetail curLevel;
    public LevelDetail[] listLevel;
    public ItemDetail items;

    public SoundGame soundGame;

    public Transform listItems;
    public GameObject pathPrefab;
    public GameObject pointPrefab;

    /// <summary>
    /// Cells where the last path found by checkTwoPoint turns, two to four (row, col) pairs in
    /// order from the first tile to the second; CheckPath sets it to null after drawing.
    /// </summary>
    [HideInInspector]
    public Vector2[] pathResult;

    /// <summary>
    /// Remaining level time in seconds, counted down in Update and saved on pause.
    /// </summary>
    private float curTimeLevel;
    private float maxTimeLevel;

    /// <summary>
    /// Zero means no check is pending. ActionToAddScore sets it to a small positive value, Update
    /// then adds frame time to it, and once it passes TIME_RESEARCH the no-moves check runs.
    /// </summary>
    private float lastTimeSwap;
	/// <summary>
	/// While set, Update only listens for Escape; every end-of-level window and the pause window
	/// set it.
	/// </summary>
	private bool isPause;
    private bool isLoading;

    private bool isLoadAds;
    /// <summary>
    /// Time.time of the previous match, used to work out the quick-match bonus.
    /// </summary>
    private float timeLastAdScore;
    /// <summary>
    /// Chooses which ad path ShowAds takes next; it is flipped after each call that isn't cut
    /// short.
    /// </summary>
    private bool isShowStartApp;

    /// <summary>
    /// Progress is loaded only when PassLevel exists, so a fresh start keeps the inspector value of
    /// idxTestLevel. The loading window then stays up until CreateNewLevel is called.
    /// </summary>
    void Start()
    {
		instance = this;
        TurnOnOffSound();
        if(PlayerPrefs.HasKey("PassLevel"))
            LoadGame();
        ShowLoading();
    }
    private void ShowLoading()
    {
        loadingWindow.SetActive(true);
        hudGame.hudWindow.SetActive(false);
        isLoading = true;
    }

    /// <summary>
    /// SetCurrentLevel must build curLevel and set its time before ResetNewLevel fills and draws
    /// the map from it.
    /// </summary>
    public void CreateNewLevel()
    {
        isLoading = false;
        hudGame.hudWindow.SetActive(true);
        SetCurrentLevel(idxTestLevel);
        ResetNewLevel();
    }

    void TurnOnOffSound()
    {
        // A value of 1 plays at full volume. Any other value mutes, and that includes a missing
        // key, which GetInt reads as 0.
        int value = PlayerPrefs.GetInt("LockSound");
        if(value == 1)
        {
            TurnOnOrOffAudioSource(1.0f);
        }
        else
        {
            TurnOnOrOffAudioSource(0.0f);
        }
    }
    /// <summary>
    /// Turns the on or off audio source.
    /// </summary>
    void TurnOnOrOffAudioSource(float volum)
    {
        // Only AudioSources on this object and its children are changed.
        AudioSource[] au = gameObject.GetComponentsInChildren<AudioSource>();
        foreach(AudioSource ss in au)
        {
            ss.volume = volum;
        }
    }

    void Update()
    {
        // While paused or loading, the timer is frozen and Escape goes to the menu.
        if(isPause || isLoading)
        {
            if(Input.GetKeyUp (KeyCode.Escape))
            {
                BtnClickHome();
            }
            return;
        }

        if(curTimeLevel > 0)
        {
            curTimeLevel -= Time.deltaTime;
            // The slider shows the remaining fraction; for example, 90 of 360 seconds gives 0.25.
            hudGame.timeLine.value = (curTimeLevel/maxTimeLevel);

            if(lastTimeSwap > 0)
            {
                lastTimeSwap += Time.deltaTime;
            }
            // Three seconds after the last match the timer is cleared. If no joinable pair
            // remains, the board is reshuffled without a hint blink, which spends a swap or ends
            // the game when none are left.
            if(lastTimeSwap > TIME_RESEARCH)
            {
                lastTimeSwap = 0;
                if(!IsSearchAllItem(false))
                {
                    ButtonClickSwap();
                }
            }
            if(Input.GetKeyUp (KeyCode.Escape))
            {
                BtnClickPause();
            }
        }
        else
        {
            // Time has run out. ShowFailedGame sets isPause, so this branch runs only once.
            curTimeLevel = 0;
            hudGame.timeLine.value = 0;
            ShowFailedGame();
        }
    }

    /// <summary>
    /// Resets the new level.
    /// </summary>
    public void ResetNewLevel()
    {
        GoogleMobileAdsScript.HideBanner();
        PlayLevelSound(soundGame.clipLevelLoaded);
        // A paused board is resumed only when both the board string and a passed level are saved.
        // FillMap(true) first empties every cell, border included, so any cell the string does not
        // cover stays empty. Otherwise a fresh paired board is built and shuffled.
        if(PlayerPrefs.HasKey("DataMap") && PlayerPrefs.HasKey("PassLevel"))
        {
            FillMap(true);
            LoadAllDataMap();
        }
        else
        {
            FillMap();
            RandomMap();
        }
        DrawMap();
    }
    private void DrawMap(bool isShowEffect = true)
    {
        CellWidth = 100;
        CellHeight = 100;

        int i,j;
        // Cells are scaled so that the inner (col-2) by (row-2) grid fills FIX_COL by FIX_ROW
        // cells of 100 pixels; for example, FIX_COL 6 and col 10 give 600/8 = 75 pixels per cell.
        float w = CellWidth*curLevel.FIX_COL;
        float h = CellHeight*curLevel.FIX_ROW;
        CellWidth = w/(curLevel.col-2);
        CellHeight = h/(curLevel.row-2);

        // Origin for local positions. With col 10 and CellWidth 100, x is -450, so column 1 lands
        // at -350 and column 8 at 350. Column j maps to local x and row i to local y.
        int x = (int)(-1*(CellWidth*((curLevel.col-1)/2f)));
        int y = (int)(-1*(CellHeight*(curLevel.row)/2f));
        for (i = 1; i < curLevel.row-1; i++)
        {
            for (j = 1; j < curLevel.col-1; j++)
            {
                // Empty cells get no object.
                if (curLevel.map[i][j] == DEFAULT_MIN)
                {
                    continue;
                }
                GameObject clone = (GameObject) Instantiate(items.itemPrefab,transform.position,Quaternion.identity);
                // The object name holds the tile type. SelectOneItem compares names to match
                // types, and Note2ObjectSearched and ActionToAddScore parse the name back to an
                // int.
                clone.name = "" + curLevel.map[i][j];
                clone.transform.parent = listItems;
                clone.transform.localPosition = new Vector3(x+j*CellWidth,y+i*CellHeight,0);

                UISprite uis = clone.GetComponent<UISprite>();
                // The sprite is looked up as "item" plus the type, so the atlas needs one sprite
                // for each type from 0 to unlockItem.
                uis.spriteName = "item"+curLevel.map[i][j];
                uis.MakePixelPerfect();
                uis.width = (int)CellWidth;
                uis.height = (int)CellHeight;
                uis.CalculateBounds();
                ItemScript item = clone.GetComponent<ItemScript>();
                // Stores (row, col) so the map cell can be found again from the clicked object.
                item.SetPos(new Vector2(i,j));
                if(isShowEffect)
                {
                    item.ShowEffects();
                }
            }
        }
    }

    /// <summary>
    /// Builds a new row by col map. With isDefault every cell is empty. Otherwise border cells are
    /// empty and interior cells are written two at a time, left to right, with the same type, so
    /// each type starts out in pairs.
    /// </summary>
    private void FillMap(bool isDefault = false)
    {
        int i, j;
        int type = 0;
        int countPosY = curLevel.unlockItem;//Type items
        curLevel.map = new int[curLevel.row][];
        for (i = 0; i < curLevel.row; i++)
        {
            curLevel.map[i] = new int[curLevel.col];
            for (j = 0; j < curLevel.col; j++)
            {
                if (isDefault)
                {
                    curLevel.map[i][j] = DEFAULT_MIN;
                    continue;
                }
                if (i == 0 || j == 0 || (i == curLevel.row-1) || (j == curLevel.col-1))
                {
                    curLevel.map[i][j] = DEFAULT_MIN;
                }
                else if ((j+1) < (curLevel.col-1))
                {
                    curLevel.map[i][j] = type;
                    curLevel.map[i][j+1] = type;
                    j ++;
                }
                // The type advances after every cell visited, border cells included, and wraps
                // from unlockItem back to 0. For example, entering a row of col 8 with type 0 (and
                // unlockItem at least 4), the border at j=0 moves it to 1, cells 1 and 2 get 1,
                // cells 3 and 4 get 2, and cells 5 and 6 get 3.
                if(type >= countPosY)
                {
                    type = 0;
                }
                else
                {
                    type ++;
                }
            }
        }
    }
    private void RandomMap()
    {
        // Each interior tile is swapped with a random interior cell. Random.Range on ints excludes
        // the upper bound, so picks stay inside the border, and because values are only exchanged,
        // each type keeps its count.
        for (int i = 1; i < curLevel.row-1; i++)
        {
            for (int j = 1; j < curLevel.col-1; j++)
            {
                int value = curLevel.map[i][j];
                if (value >= 0)
                {
                    int x = Random.Range(1,curLevel.row-1);
                    int y = Random.Range(1,curLevel.col-1);
                    curLevel.map[i][j] = curLevel.map[x][y];
                    curLevel.map[x][y] = value;
                }
            }
        }
    }
    private void SaveAllDataMap()
    {
        // Level 0 is never saved, which matches SetCurrentLevel saving progress only for an index
        // above 0.
        if(curLevel.level <= 0)
            return;

        int i,j,value;
        string strTemp = string.Empty;
        for (i = 1; i < curLevel.row-1; i++)
        {
            for (j = 1; j < curLevel.col-1; j++)
            {
                value = curLevel.map[i][j];
                // Interior cells are written row by row as numbers, each followed by a space;
                // remaining time is saved next to them.
                strTemp = strTemp + value +  " ";
            }
        }
        strTemp.Trim();
        PlayerPrefs.SetString("DataMap",strTemp);
        PlayerPrefs.SetFloat("CurTimeLevel",curTimeLevel);
    }
    private void LoadAllDataMap()
    {
        int i,j,value,index;
        string strTemp = PlayerPrefs.GetString("DataMap");
        string[] item_map = strTemp.Split(' ');
        for (i = 1; i < curLevel.row-1; i++)
        {
            for (j = 1; j < curLevel.col-1; j++)
            {
                // The position in the saved string for the interior cell; with col 10, cell (2,3)
                // reads item 1*8+2 = 10.
                index = (i-1)*(curLevel.col-2) + (j-1);
                // A parse failure or an index past the end of the string is swallowed, and that
                // cell keeps the empty value set by FillMap(true).
                try
                {
                    value = int.Parse(item_map[index]);
                    curLevel.map[i][j] = value;
                }
                catch(System.Exception)
                {
                }
            }
        }
    }
    //--------------------------------------------------
    //Get position Item selected
	private GameObject firstItem,nextItem;

    /// <summary>
    /// Selects the one item.
    /// </summary>
    public void SelectOneItem(GameObject item)
    {
        // Both slots are full while a pair is being handled, so further clicks are ignored until
        // ResetSelection clears them.
        if(firstItem && nextItem)
            return;
        if(firstItem == null)
        {
            firstItem = item;
            PlayActionSound(soundGame.clipSelection);
        }
        else if(firstItem.name == item.name)
        {
            // Equal names mean equal types. Clicking the same tile twice also lands here, and
            // checkTwoPoint then rejects it because the two positions are the same.
            nextItem = item;
            CheckPath();
        }
        else
        {
            // Different types play the wrong sound and clear both selections.
            nextItem = item;
            PlayActionSound(soundGame.clipWrong);
            ResetSelection();
        }
    }
    /// <summary>
    /// Checks the paths.
    /// </summary>
    void CheckPath()
    {
        Vector2 pos1 = firstItem.GetComponent<ItemScript>().GetPos();
        Vector2 pos2 = nextItem.GetComponent<ItemScript>().GetPos();
        // On success checkTwoPoint has already filled pathResult. ShowPath must run before
        // ActionToAddScore, because ShowPath reads firstItem's sprite and ActionToAddScore clears
        // the selection.
        if(checkTwoPoint(pos1, pos2))
        {
            ShowPath();
            ActionToAddScore(pos1,pos2);
            pathResult = null;
            //Sound here
            PlayActionSound(soundGame.clipCorrect);
        }
        else
        {
            PlayActionSound(soundGame.clipWrong);
            ResetSelection();
        }
    }
    /// <summary>
    /// Resets the selection.
    /// </summary>
    void ResetSelection()
    {
        // Both tiles are deselected on screen and both slots are cleared, so the next click starts
        // a new pair.
        if(nextItem)
        {
            nextItem.GetComponent<ItemScript>().ToggleSelected(false);
            nextItem = null;
        }
        if(firstItem)
        {
            firstItem.GetComponent<ItemScript>().ToggleSelected(false);
            firstItem = null;
        }
    }

    /// <summary>
    /// Actions to add score.
    /// </summary>
    /// <param name="pos1">Position1.</param>
    /// <param name="pos2">Position2.</param>
    void ActionToAddScore(Vector2 pos1, Vector2 pos2)
    {
        // Any positive value starts Update's three-second no-moves timer.
        lastTimeSwap = Time.deltaTime;
        // Matches within two seconds earn a bonus of ten per second left. For example, 0.5 s after
        // the previous match gives (2-0.5)*10 = 15, so the match scores 25; after two seconds or
        // more it scores 10.
        float deltaMinusScore = Time.time - timeLastAdScore;
        if(deltaMinusScore < 2.0f)
        {
            deltaMinusScore = 2.0f - deltaMinusScore;
            deltaMinusScore *= 10;
        }
        else
        {
            deltaMinusScore = 0.0f;
        }
        int addScore = 10 + (int)deltaMinusScore;
        hudGame.score += addScore;
        hudGame.scoreText.ShowEffect("+"+(addScore),(firstItem.transform.localPosition+nextItem.transform.localPosition)/2);
        if(items.listNames.Length > 0)
        {
            // The tile type indexes listNames, which needs an entry for every type in use.
            hudGame.lblNameItem.ShowEffect(""+items.listNames[int.Parse(firstItem.name)],Vector3.zero);
        }
        timeLastAdScore = Time.time;
        firstItem.GetComponent<ItemScript>().DestroyMe();
        nextItem.GetComponent<ItemScript>().DestroyMe();
        // Cells are emptied in the map after the objects are told to go, and before
        // AutoMoveDirection, which compacts and redraws from the map.
        curLevel.map[(int)pos1.x][(int)pos1.y] = DEFAULT_MIN;
        curLevel.map[(int)pos2.x][(int)pos2.y] = DEFAULT_MIN;
        ResetSelection();
        // Adds a quarter of bonnusTimes as seconds, capped at the full level time; for example, a
        // bonnusTimes of 8 adds 2 seconds.
        curTimeLevel += (curLevel.bonnusTimes/4.0f);
        if(curTimeLevel > maxTimeLevel)
        {
            curTimeLevel = maxTimeLevel;
        }
        ShowHUD();
        AutoMoveDirection();
        // Each match starts its own delayed win check.
        StartCoroutine(CheckWin());
    }
    IEnumerator CheckWin()
    {
        // Waiting lets destroyed tiles leave the hierarchy before they are counted. If the game is
        // paused when the wait ends, this check does nothing, so after a completion any other
        // pending checks are ignored.
        yield return new WaitForSeconds(TIME_RESEARCH);
        ItemScript[] list = listItems.GetComponentsInChildren<ItemScript>();
        if(list == null || (list.Length == 0 && !isPause))
        {
            ShowCompletedGame();
        }
        yield return null;
    }

    /// <summary>
    /// Ups the level.
    /// </summary>
    void UpLevel()
    {
        // Grants one extra hint and one extra swap. It then uses level+1 directly as a listLevel
        // index, and SetCurrentLevel saves progress for that next level.
        hudGame.search++;
        hudGame.swap++;
        SetCurrentLevel(curLevel.level+1);
    }
    /**
	 *Level manager
	 * */
    void SetCurrentLevel(int idx)
    {
        hudGame.mode = PlayerPrefs.GetInt("Mode");
        // Fields are copied one by one into a new LevelDetail, so easy-mode halving and the border
        // added below do not change the listLevel entries. bonnusTimes, FIX_COL and FIX_ROW are
        // not copied here, so later reads get them from the new LevelDetail itself.
        curLevel = new LevelDetail();
        curLevel.level = listLevel[idx].level;
        curLevel.row = listLevel[idx].row;
        curLevel.col = listLevel[idx].col;
        curLevel.unlockItem = listLevel[idx].unlockItem;
        curLevel.maxTime = listLevel[idx].maxTime;
        curLevel.directionType = listLevel[idx].directionType;
        idxTestLevel = curLevel.level;
        if(hudGame.mode == 0) //Easy mode
        {
            // Integer halving: 5 unlock types become 2, giving types 0 to 2.
            curLevel.unlockItem /= 2;
            curLevel.maxTime *= 2;
            hudGame.lblMode.text = "Easy";
        }
        else
        {
            hudGame.lblMode.text = "Hard";
        }
        // maxTime is in minutes; for example, 3 doubled in easy mode becomes 6, which is 360
        // seconds.
        maxTimeLevel = curLevel.maxTime * 60;
        if(PlayerPrefs.HasKey("CurTimeLevel"))
            curTimeLevel = PlayerPrefs.GetFloat("CurTimeLevel");
        else
            curTimeLevel = maxTimeLevel;

        // A saved time is reused only if it lies in (0, maxTimeLevel]; anything else restarts the
        // full time.
        if(curTimeLevel <= 0 || curTimeLevel > maxTimeLevel)
            curTimeLevel = maxTimeLevel;

        // Adds the empty border ring, one cell on each side, that paths may route through.
        curLevel.row += 2;
        curLevel.col += 2;
        ShowHUD();
        // Progress for level index 0 is not saved.
        if(idx > 0)
            SaveGame();
    }
    void SaveGame()
    {
        // Stores the level reached plus the score, hint and swap counts that LoadGame restores on
        // the next start.
        PlayerPrefs.SetInt("PassLevel",curLevel.level);
        PlayerPrefs.SetInt("Score",hudGame.score);
        PlayerPrefs.SetInt("Search",hudGame.search);
        PlayerPrefs.SetInt("Swap",hudGame.swap);
        SaveBestScore();
    }
    void LoadGame()
    {
        // Restores the counters written by SaveGame; Start calls this only when PassLevel exists.
        idxTestLevel = PlayerPrefs.GetInt("PassLevel");
        hudGame.score = PlayerPrefs.GetInt("Score");
        hudGame.search = PlayerPrefs.GetInt("Search");
        hudGame.swap = PlayerPrefs.GetInt("Swap");
    }
    void DeleteKeyLatest()
    {
        // Clears progress and the saved board. Mode is also removed, so the next GetInt of Mode
        // returns 0, which SetCurrentLevel treats as easy.
        PlayerPrefs.DeleteKey("PassLevel");
        PlayerPrefs.DeleteKey("Score");
        PlayerPrefs.DeleteKey("Search");
        PlayerPrefs.DeleteKey("Swap");
        PlayerPrefs.DeleteKey("DataMap");
        PlayerPrefs.DeleteKey("CurTimeLevel");
        PlayerPrefs.DeleteKey("Mode");
    }
    void SaveBestScore()
    {
        // Best level and best score are kept as separate maxima, so they can come from different
        // runs.
        int pLevel = PlayerPrefs.GetInt("BestPassLevel");
        int pScore = PlayerPrefs.GetInt("BestScore");
        if(pLevel < curLevel.level)
        {
            PlayerPrefs.SetInt("BestPassLevel",curLevel.level);
        }
        if(pScore < hudGame.score)
        {
            PlayerPrefs.SetInt("BestScore",hudGame.score);
        }
    }
    void ShowHUD()
    {
        // Levels are shown counting from 1.
        hudGame.txtlevel.text = ""+(curLevel.level+1);
        hudGame.txtswap.text = ""+hudGame.swap;
        hudGame.txtsearch.text = ""+hudGame.search;
        hudGame.txtscore.text = ""+hudGame.score;
    }

    private void ShowCompletedGame()
    {
        // Drops the mid-level board and time so the next level starts fresh.
        PlayerPrefs.DeleteKey("DataMap");
        PlayerPrefs.DeleteKey("CurTimeLevel");
        bool isWinGame = false;
        // When there is no next entry in listLevel, the game is won and all progress is wiped.
        if((curLevel.level+1) >= listLevel.Length)
        {
            isWinGame = true;
        }
        ShowAds();
        DeleteAllItems();
        // value is both the 1-based label of this level and the listLevel index of the next one.
        int value = (curLevel.level+1);
        completedGame.completedWindow.SetActive(true);
        hudGame.hudWindow.SetActive(false);
        if(isWinGame)
        {
            completedGame.txtTitle.text = "Completed Game";
            completedGame.txtScore.text = "Level: "+value+"   Score: "+hudGame.score;
            completedGame.txtDescription.text = "You are victory in this game! \n Great....";
            completedGame.btnNext.SetActive(false);
            SaveBestScore();
            DeleteKeyLatest();
        }
        else
        {
            completedGame.txtTitle.text = "Completed Level "+value;
            completedGame.txtScore.text = "Score: "+hudGame.score;
            completedGame.txtDescription.text = "Next level: "
                                                    +(value+1)+
                                                    "\nRow: "+listLevel[value].row
                                                    +"\nCollumn: "+listLevel[value].col
                                                    +"\n";
            // Halving matches what SetCurrentLevel does in easy mode, so the shown count equals
            // what the next level will use.
            if(hudGame.mode == 0) //Easy mode
            {
                completedGame.txtDescription.text += "Unlock Items: "+(listLevel[value].unlockItem/2)+"\n";
            }
            else
            {
                completedGame.txtDescription.text += "Unlock Items: "+(listLevel[value].unlockItem)+"\n";
            }

            completedGame.btnNext.SetActive(true);
            // Advances idxTestLevel now; BtnClickNextLevel later rebuilds from it through the
            // loading window.
            UpLevel();
        };
        // Stops the timer and makes pending win checks and swap rechecks do nothing.
        isPause = true;
    }
    private void ShowFailedGame()
    {
        // PassLevel is kept, so Replay rebuilds the same level with a freshly shuffled board and
        // full time while the score carries over; listLevel[value-1] is the current level's entry.
        PlayerPrefs.DeleteKey("DataMap");
        PlayerPrefs.DeleteKey("CurTimeLevel");
        ShowAds();
        DeleteAllItems();
        int value = (curLevel.level+1);
        failedGame.failedWindow.SetActive(true);
        hudGame.hudWindow.SetActive(false);
        failedGame.txtTitle.text = "Failed Level "+value;
        failedGame.txtScore.text = "Score: "+hudGame.score;
        failedGame.txtDescription.text = "Current level: "
                                                +(value)+
                                                "\nRow: "+listLevel[value-1].row
                                                +"\nCollumn: "+listLevel[value-1].col
                                                +"\nUnlock Items: "+listLevel[value-1].unlockItem+"\n";
        isPause = true;
    }
    public void BtnClickPause()
    {
        ShowPausedGame();
    }
    private void ShowPausedGame()
    {
        ShowAds();
        int value = (curLevel.level+1);
        pausedGame.pausedWindow.SetActive(true);
        hudGame.hudWindow.SetActive(false);
        pausedGame.txtlevel.text = "Level: "+value;
        pausedGame.txtScore.text = "Score: "+hudGame.score;
        // Saves the board and remaining time so that leaving for the menu can resume this exact
        // board through ResetNewLevel.
        SaveAllDataMap();
        isPause = true;
    }
    private void ShowGameOver()
    {
        // Reached when a reshuffle is needed and no swaps remain; records best results, then wipes
        // progress.
        ShowAds();
        DeleteAllItems();
        int value = (curLevel.level+1);
        overGame.gameOverWindow.SetActive(true);
        hudGame.hudWindow.SetActive(false);
        overGame.txtlevel.text = "Level: "+value;
        overGame.txtScore.text = "Score: "+hudGame.score;
        SaveBestScore();
        DeleteKeyLatest();
        isPause = true;
    }
    public void BtnClickContinuePause()
    {
        // Resumes the timer and hides the banner that ShowAds opened.
        isPause = false;
        hudGame.hudWindow.SetActive(true);
        pausedGame.pausedWindow.SetActive(false);
        GoogleMobileAdsScript.HideBanner();
    }
    public void BtnClickReplay()
    {
        // Goes through the loading window, so CreateNewLevel rebuilds the level given by
        // idxTestLevel.
        isPause = false;
        hudGame.hudWindow.SetActive(true);
        failedGame.failedWindow.SetActive(false);
        ShowLoading();
    }
    public void BtnClickNextLevel() 
    {
        // idxTestLevel was already advanced by UpLevel during ShowCompletedGame.
        isPause = false;
        hudGame.hudWindow.SetActive(true);
        completedGame.completedWindow.SetActive(false);
        ShowLoading();
    }
    public void BtnClickHome() 
    {
        // Loads the menu scene by name.
        Application.LoadLevel("1.Menu");
    }
    /**
     * Button Click Search --->
     * */
    public void ButtonClickSearch() 
    {
        // With no hints left the button does nothing.
        if(hudGame.search == 0)
        {
            return;
        }
        // A joinable pair blinks and costs one hint. When there is none, a swap runs instead and
        // costs a swap.
        if(IsSearchAllItem())
        {
            hudGame.search--;
            ShowHUD();
        }
        else
        {
            //Search no thing! -> Swap
            ButtonClickSwap();
        }
    }

    public void ButtonClickSwap()
    {
        // Ignored while paused, which also stops a pending RecheckSwap from acting after a pause
        // or end window.
        if(isPause)
            return;

        // Needing a reshuffle with no swaps left ends the game.
        if(hudGame.swap == 0)
        {
            ShowGameOver();
            return;
        }
        // Objects are removed, the map is reshuffled in place, and the board is redrawn with
        // effects.
        DeleteAllItems();
        SwapingMap();
        DrawMap();
        hudGame.swap--;
        ShowHUD();
        //Play Sound swap
        soundGame.levelSound.clip = soundGame.clipLevelSwap;
        soundGame.levelSound.Play();
        // After the delay the board is checked again, so swaps can chain until a joinable pair
        // exists or swaps run out.
        StartCoroutine(RecheckSwap());
    }
    IEnumerator RecheckSwap()
    {
        yield return new WaitForSeconds(TIME_RESEARCH);
        Debug.Log("Recheck swap again!");
        if(!IsSearchAllItem(false))
        {
            ButtonClickSwap();
        }
    }
    /**
     * <summary>
     * Delete All object game ->Sware current map with new map
     * </summary>
     * */
    void DeleteAllItems()
    {
        // Only objects with ItemScript are removed; path markers have their own timed Destroy.
        ItemScript[] list = listItems.GetComponentsInChildren<ItemScript>();
        foreach(ItemScript item in list)
        {
            Destroy(item.gameObject);
        }
    }
    /**
     * Search all Point online. An empty board counts as found, so it is never swapped.
     * */
    bool IsSearchAllItem(bool isShowSelection = true)
    {
        int i, j;
        int temp = -1;
        int countItem = 0;
        // Scans every cell in row-major order and stops at the first tile with a joinable partner.
        // checkTwoPoint overwrites pathResult along the way.
        for (i = 0; i < curLevel.row; i++)
        {
            for (j = 0; j < curLevel.col; j++)
            {
                temp = curLevel.map[i][j];
                if(temp != DEFAULT_MIN)
                {
                    countItem++;
                    Vector2 pos1 = new Vector2(i,j);
                    Vector2 pos2;
                    // (-1,-1) means no partner was found.
                    pos2 = CheckingOneItemHasPath(pos1);
                    if(pos2.x >= 0)
                    {
                        if(isShowSelection)
                        {
                            Note2ObjectSearched(temp,pos1,pos2);
                        }
                        return true;
                    }
                }
            }
        }
        return countItem == 0;
    }
    /**
     * <summary>
     * Search one path
     * </summary>
     * */
    Vector2 CheckingOneItemHasPath(Vector2 p1)
    {
        int i,j;
        int x = (int)p1.x;
        int y = (int)p1.y;
        // Every other cell of the same type is tried in row-major order, and the first one
        // joinable to p1 is returned. In the worst case each tile scans the whole map and runs the
        // path checks for each candidate.
        int type = curLevel.map[x][y];
        Vector2 p2 = new Vector2(-1,-1);
        for (i = 0; i < curLevel.row; i++)
        {
            for (j = 0; j < curLevel.col; j++)
            {
                if(curLevel.map[i][j] == type)
                {
                    if(!(i == x && j == y))
                    {
                        p2 = new Vector2(i,j);
                        if(checkTwoPoint(p1,p2))
                        {
                            return p2;
                        }
                    }
                }
            }
        }
        return new Vector2(-1,-1);   
    }
    /**
     * Note two point to 2 item can be race -> search option
     * */
    void Note2ObjectSearched(int type, Vector2 p1, Vector2 p2)
    {
        int number;
        Vector2 pos_temp;
        // Finds the two tile objects by type and then by stored position, and starts the blink on
        // both.
        ItemScript[] list = listItems.GetComponentsInChildren<ItemScript>();
        foreach(ItemScript item in list)
        {
            number = int.Parse(item.name);
            pos_temp = item.GetPos();
            if(number == type)
            {
                if(p1.x == pos_temp.x && p1.y == pos_temp.y)
                {
                    item.StartBlink();
                }
                if(p2.x == pos_temp.x && p2.y == pos_temp.y)
                {
                    item.StartBlink();
                }
            }
        }
    }
    /**
     * Sway map
     * */
    void SwapingMap()
    {
        int x,y;
        int value;
        // (-1,-1) in x marks an unfilled slot.
        Vector2 pos1 = new Vector2(-1,-1);
        Vector2 pos2 = new Vector2(-1,-1);
        for (x = 1; x < curLevel.row-1; x++)
        {
            for (y = 1; y < curLevel.col-1; y++)
            {
                value = curLevel.map[x][y];
                // Walks interior tiles in row-major order: the first becomes pos1, the next
                // becomes pos2, and a third triggers the swap of pos1 and pos2. That third tile is
                // only a trigger and is not reused, so tiles are taken in groups of three. A pair
                // left without a third tile is not swapped.
                if(value >= 0)
                {
                    if(pos1.x == -1)
                    {
                        pos1 = new Vector2(x,y);
                        // skip/2 is 0, 0, 1, 1 or 2, so up to two extra cells in the row are
                        // passed over after pos1.
                        int skip = Random.Range(0,5);
                        y = y+skip/2;
                    }
                    else if(pos2.x == -1)
                    {
                        pos2 = new Vector2(x,y);
                    }
                    else
                    {
                        // Exchanges only the two values, so type counts are kept.
                        value = curLevel.map[(int)pos2.x][(int)pos2.y];
                        curLevel.map[(int)pos2.x][(int)pos2.y] = curLevel.map[(int)pos1.x][(int)pos1.y];
                        curLevel.map[(int)pos1.x][(int)pos1.y] = value;
                        pos1 = new Vector2(-1,-1);
                        pos2 = new Vector2(-1,-1);
                    }
                }
            }
        }
    }
    void AutoMoveDirection()
    {
        // Levels without a direction keep holes where tiles were removed.
        if(curLevel.directionType == LevelDetail.DirectionMove.None)
            return;
        
        // Tiles are compacted in the map and then redrawn without the appear effect.
        DeleteAllItems();
        MoveDirection();
        DrawMap(false);
    }
    void MoveDirection()
    {
        // Each case compacts whole columns (vertical moves) or whole rows (horizontal moves) over
        // interior ranges. Halves split at row/2 or col/2 with integer division: with row 10, one
        // half covers rows 1 to 5 and the other rows 5 to 8, so row 5 is in both.
        switch(curLevel.directionType)
        {
            case LevelDetail.DirectionMove.BotToTop:
                for(int i = 1; i < (curLevel.col-1); i++)
                {
                    MoveItemBottomToTop(1,curLevel.row-2,i);
                }
            break;
            case LevelDetail.DirectionMove.TopToBot:
                for(int i = 1; i < (curLevel.col-1); i++)
                {
                    MoveItemTopToBottom(1,curLevel.row-2,i);
                }
            break;
            case LevelDetail.DirectionMove.BotTopToMid:
                for(int i = 1; i < (curLevel.col-1); i++)
                {
                    MoveItemBottomToTop(1,curLevel.row/2,i);
                    MoveItemTopToBottom(curLevel.row/2,curLevel.row-2,i);
                }
            break;
            case LevelDetail.DirectionMove.MidToBotTop:
                for(int i = 1; i < (curLevel.col-1); i++)
                {
                    MoveItemBottomToTop(curLevel.row/2,curLevel.row-2,i);
                    MoveItemTopToBottom(1,curLevel.row/2,i);
                }
            break;
            case LevelDetail.DirectionMove.RightToBot_LeftToTop:
                for(int j = 1; j < (curLevel.col/2); j++)
                {
                    MoveItemBottomToTop(1,curLevel.row-2,j);
                }
                for(int j = (curLevel.col/2); j < (curLevel.col-1); j++)
                {
                    MoveItemTopToBottom(1,curLevel.row-2,j);
                }
            break;
            case LevelDetail.DirectionMove.RightToTop_LeftToBot:
                for(int j = 1; j < (curLevel.col/2); j++)
                {
                    MoveItemTopToBottom(1,curLevel.row-2,j);
                }
                for(int j = (curLevel.col/2); j < (curLevel.col-1); j++)
                {
                    MoveItemBottomToTop(1,curLevel.row-2,j);
                }
            break;
            case LevelDetail.DirectionMove.LeftToRight:
                for(int i = 1; i < (curLevel.row-1); i++)
                {
                    MoveItemLeftToRight(1,curLevel.col-2,i);
                }
            break;
            case LevelDetail.DirectionMove.RightToLeft:
                for(int i = 1; i < (curLevel.row-1); i++)
                {
                    MoveItemRightToLeft(1,curLevel.col-2,i);
                }
            break;
            case LevelDetail.DirectionMove.LeftRightToMid:
                for(int i = 1; i < (curLevel.row-1); i++)
                {
                    MoveItemLeftToRight(1,curLevel.col/2,i);
                    MoveItemRightToLeft(curLevel.col/2,curLevel.col-2,i);
                }
            break;
            case LevelDetail.DirectionMove.MidToLeftRight:
                for(int i = 1; i < (curLevel.row-1); i++)
                {
                    MoveItemLeftToRight(curLevel.col/2,curLevel.col-2,i);
                    MoveItemRightToLeft(1,curLevel.col/2,i);
                }
            break;
            case LevelDetail.DirectionMove.TopToRight_BotToLeft:
                for(int i = 1; i < (curLevel.row/2); i++)
                {
                    MoveItemRightToLeft(1,curLevel.col-2,i);
                }
                for(int i = (curLevel.row/2); i < (curLevel.row-1); i++)
                {
                    MoveItemLeftToRight(1,curLevel.col-2,i);
                }
            break;
            case LevelDetail.DirectionMove.TopToLeft_BotToRight:
                for(int i = 1; i < (curLevel.row/2); i++)
                {
                    MoveItemLeftToRight(1,curLevel.col-2,i);
                }
                for(int i = (curLevel.row/2); i < (curLevel.row-1); i++)
                {
                    MoveItemRightToLeft(1,curLevel.col-2,i);
                }
            break;
            case LevelDetail.DirectionMove.Mid_To_LeftRightBotTop:
                for(int j = 1; j < (curLevel.col-1); j++)
                {
                    MoveItemTopToBottom(1,curLevel.row/2,j);
                    MoveItemBottomToTop(curLevel.row/2,curLevel.row-2,j);
                }
                for(int i = 1; i < (curLevel.row-1); i++)
                {
                    MoveItemRightToLeft(1,curLevel.col/2,i);
                    MoveItemLeftToRight(curLevel.col/2,curLevel.col-2,i);
                }
            break;
            case LevelDetail.DirectionMove.LeftRightBotTop_To_Mid:
                for(int j = 1; j < (curLevel.col-1); j++)
                {
                    MoveItemBottomToTop(1,curLevel.row/2,j);
                    MoveItemTopToBottom(curLevel.row/2,curLevel.row-2,j);
                }
                for(int i = 1; i < (curLevel.row-1); i++)
                {
                    MoveItemLeftToRight(1,curLevel.col/2,i);
                    MoveItemRightToLeft(curLevel.col/2,curLevel.col-2,i);
                }
            break;
        }
    }
    void MoveItemBottomToTop(int fromX, int toX, int y)
    {
        // Packs the tiles of column y between rows fromX and toX toward toX, keeping their order.
        if(fromX == toX)
            return;
        int x = 0, xTemp = 0;
        x = toX;
        // For each empty cell from toX down, it pulls in the nearest tile below it. For example,
        // rows 1 to 4 holding A, empty, B, empty become A, empty, empty, B and then empty, empty,
        // A, B.
        for(; x > (fromX); x --)
        {
            int value = curLevel.map[x][y];
            if(value == DEFAULT_MIN)
            {
                xTemp = x-1;
                for(; xTemp >= fromX; xTemp--)
                {
                    int value2 = curLevel.map[xTemp][y];
                    if(value2 != DEFAULT_MIN)
                    {
                        curLevel.map[xTemp][y] = curLevel.map[x][y];
                        curLevel.map[x][y] = value2;
                        break;
                    }
                    else continue;
                }
            }
        }
    }
    void MoveItemTopToBottom(int fromX, int toX, int y)
    {
        // Mirror of MoveItemBottomToTop: packs column y toward fromX by filling each empty cell
        // from fromX upward with the nearest tile above it.
        if(fromX == toX)
            return;
        int x = 0, xTemp = 0;
        x = fromX;
        for(; x < (toX); x ++)
        {
            int value = curLevel.map[x][y];
            if(value == DEFAULT_MIN)
            {
                xTemp = x+1;
                for(; xTemp <= toX; xTemp++)
                {
                    int value2 = curLevel.map[xTemp][y];
                    if(value2 != DEFAULT_MIN)
                    {
                        curLevel.map[xTemp][y] = curLevel.map[x][y];
                        curLevel.map[x][y] = value2;
                        break;
                    }
                    else continue;
                }
            }
        }
    }
    void MoveItemLeftToRight(int fromY, int toY, int x)
    {
        // Packs row x between columns fromY and toY toward toY, filling empty cells from the right
        // with the nearest tile to their left.
        if(fromY == toY)
            return;
        int y = 0, yTemp = 0;
        y = toY;
        for(; y > (fromY); y --)
        {
            int value = curLevel.map[x][y];
            if(value == DEFAULT_MIN)
            {
                yTemp = y-1;
                for(; yTemp >= fromY; yTemp--)
                {
                    int value2 = curLevel.map[x][yTemp];
                    if(value2 != DEFAULT_MIN)
                    {
                        curLevel.map[x][yTemp] = curLevel.map[x][y];
                        curLevel.map[x][y] = value2;
                        break;
                    }
                    else continue;
                }
            }
        }
    }
    void MoveItemRightToLeft(int fromY, int toY, int x)
    {
        // Packs row x toward fromY, filling empty cells from the left with the nearest tile to
        // their right.
        if(fromY == toY)
            return;
        int y = 0, yTemp = 0;
        y = fromY;
        for(; y < (toY); y ++)
        {
            int value = curLevel.map[x][y];
            if(value == DEFAULT_MIN)
            {
                yTemp = y+1;
                for(; yTemp <= toY; yTemp++)
                {
                    int value2 = curLevel.map[x][yTemp];
                    if(value2 != DEFAULT_MIN)
                    {
                        curLevel.map[x][yTemp] = curLevel.map[x][y];
                        curLevel.map[x][y] = value2;
                        break;
                    }
                    else continue;
                }
            }
        }
    }
    //--------------------------------------------------------------------
    /**
   * <summary>Kiem tra duòng di giua x1 va x2 có null?</summary>
   * <returns>if true -->null</returns>
   * */
    bool checkLineX(int y1, int y2, int x, bool isNote = false)
    {
	    // Returns true when the cells of row x between the two columns are all empty. With isNote
	    // the two end cells are excluded, so equal or adjacent columns give an empty range and
	    // return true; without it, equal columns test that single cell.
	    if (y1 == y2 && !isNote)
        {
            if(curLevel.map[x][y1] > DEFAULT_MIN)
                return false;
            return true;
	    }
	    int my1 = System.Math.Min(y1, y2);
	    int my2 = System.Math.Max(y1, y2);
	    if(isNote)
        {
		    my1 += 1;
		    my2 -= 1;
	    }
	    for (int i = my1; i <= my2; i++)
        {
		    if (curLevel.map[x][i] > DEFAULT_MIN) return false;
	    }
	    return true;
    }
    /**
   * <summary>Kiem tra duòng di giua y1 va y2 có null?</summary>
   * <returns>if true -->null</returns>
   * */
    bool checkLineY(int x1, int x2, int y, bool isNote = false)
    {
	    // Same rules as checkLineX, applied down column y between rows x1 and x2.
	    if (x1 == x2 && !isNote)
        {
            if(curLevel.map[x1][y] > DEFAULT_MIN)
                return false;
            return true;
	    }
	    int mx1 = System.Math.Min(x1, x2);
	    int mx2 = System.Math.Max(x1, x2);
	    if(isNote)
        {
		    mx1 += 1;
		    mx2 -= 1;
	    }
	    for (int i = mx1; i <= mx2; i++)
        {
		    if (curLevel.map[i][y] > DEFAULT_MIN) return false;
	    }
	    return true;
    }
    /**
   * <summary>check hinh chu nhat duòng thang ta phan diem tren 1 canh</summary>
   * <returns>if true va obj -->null</returns>
   * */
    bool checkRectX(Vector2 p1, Vector2 p2)
    {
        Vector2 pp1 = p1;
        Vector2 pp2 = p2;

        // Orders the points so that pp1 has the smaller column.
        if(p1.y > p2.y)
        {
            pp1 = p2;
            pp2 = p1;
        }
        // L-path turning at (pp1.x, pp2.y): the corner must be empty, as must the row and column
        // runs between the ends. For example, from (2,1) to (5,4), the corner (2,4), row 2 columns
        // 2 to 3, and column 4 rows 3 to 4 must be empty.
        if((curLevel.map[(int)pp1.x][(int)pp2.y] == DEFAULT_MIN)
            && checkLineX((int)pp1.y,(int)pp2.y,(int)pp1.x,true)
            && checkLineY((int)pp1.x,(int)pp2.x,(int)pp2.y,true))
        {
            ResetPath(3,pp1,new Vector2(pp1.x,pp2.y),pp2,new Vector2(-1,-1));
            return true;
        }
        // L-path turning at the other corner, (pp2.x, pp1.y).
        if((curLevel.map[(int)pp2.x][(int)pp1.y] == DEFAULT_MIN)
            && checkLineX((int)pp1.y,(int)pp2.y,(int)pp2.x,true)
            && checkLineY((int)pp1.x,(int)pp2.x,(int)pp1.y,true))
        {
            ResetPath(3,pp1,new Vector2(pp2.x,pp1.y),pp2,new Vector2(-1,-1));
            return true;
        }
        // Z-path: for each column strictly between the two, it checks a run along pp1's row, a
        // vertical run in that column, and a run back along pp2's row, using the first column that
        // works.
        for (int i = (int)pp1.y+1; i < (int)pp2.y; i++)
        {
            if(checkLineX((int)pp1.y+1,i,(int)pp1.x,false)
                && checkLineY((int)pp1.x,(int)pp2.x,i,false)
                && checkLineX((int)pp2.y-1,i,(int)pp2.x,false))
            {
                ResetPath(4,pp1,new Vector2(pp1.x,i),new Vector2(pp2.x,i),pp2);
                return true;
            }
        }
	    return false;
    }
    /**
   * <summary>check hinh chu nhat duòng thang ta phan diem tren 1 canh Theo chieu y</summary>
   * <returns>if true va obj -->null</returns>
   * */
    bool checkRectY(Vector2 p1, Vector2 p2)
    {
        Vector2 pp1 = p1;
        Vector2 pp2 = p2;

        // Orders the points so that pp1 has the smaller row.
        if(p1.x > p2.x)
        {
            pp1 = p2;
            pp2 = p1;
        }

        if((curLevel.map[(int)pp1.x][(int)pp2.y] == DEFAULT_MIN)
            && checkLineX((int)pp1.y,(int)pp2.y,(int)pp1.x,true)
            && checkLineY((int)pp1.x,(int)pp2.x,(int)pp2.y,true))
        {
            ResetPath(3,pp1,new Vector2(pp1.x,pp2.y),pp2,new Vector2(-1,-1));
            return true;
        }
        if((curLevel.map[(int)pp2.x][(int)pp1.y] == DEFAULT_MIN)
            && checkLineX((int)pp1.y,(int)pp2.y,(int)pp2.x,true)
            && checkLineY((int)pp1.x,(int)pp2.x,(int)pp1.y,true))
        {
            ResetPath(3,pp1,new Vector2(pp2.x,pp1.y),pp2,new Vector2(-1,-1));
            return true;
        }

        // Z-path with the middle segment along each row strictly between the two points.
        for (int i = (int)pp1.x+1; i < (int)pp2.x; i++)
        {
            if(checkLineY((int)pp1.x+1,i,(int)pp1.y,false)
                && checkLineX((int)pp1.y,(int)pp2.y,i,false)
                && checkLineY((int)pp2.x-1,i,(int)pp2.y,false))
            {
                ResetPath(4,pp1,new Vector2(i,pp1.y),new Vector2(i,pp2.y),pp2);
                return true;
            }
        }
	    return false;
    }
    /**
   * <summary>Kiem tra duòng thang co hinh chu U qua phai co null</summary>
   * <returns>if true =>null</returns>
   * */
    bool checkMoreRight(Vector2 p1, Vector2 p2)
    {
        Vector2 temp1, temp2;
        int incY = 1;
        // U-path out past the larger column. The search can reach column col-1, the empty border,
        // which lets tiles on the edge join around the outside.
        int posY = (int)p1.y;
        if(p1.y < p2.y)
            posY = (int)p2.y;
        for (int y = (posY+incY); y < (curLevel.col); y++)
        {
            temp1 = new Vector2(p1.x,y);
            temp2 = new Vector2(p2.x,y);
            // The first column whose two corner cells are not both empty ends the search.
            if(curLevel.map[(int)temp1.x][(int)temp1.y] != DEFAULT_MIN
                || curLevel.map[(int)temp2.x][(int)temp2.y] != DEFAULT_MIN)
            {
                return false;
            }

            // For example, with (2,3) and (5,6) at y 7, row 2 columns 4 to 7, column 7 rows 2 to
            // 5, and row 5 column 7 must all be empty.
            bool isCanMove1 = checkLineX((int)p1.y+incY,(int)temp1.y,(int)temp1.x,false);
            bool isCanMove2 = checkLineY((int)temp1.x,(int)temp2.x,(int)temp2.y,false);
            bool isCanMove3 = checkLineX((int)p2.y+incY,(int)temp2.y,(int)temp2.x,false);
            if(isCanMove1 && isCanMove2 && isCanMove3)
            {
                ResetPath(4,p1,temp1,temp2,p2);
                return true;
            }
        }
        return false;
    }
    /**
   * <summary>Kiem tra duòng thang co hinh chu U qua trai co null</summary>
   * <returns>if true =>null</returns>
   * */
    bool checkMoreLeft(Vector2 p1, Vector2 p2)
    {
        Vector2 temp1, temp2;
        int incY = -1;
        // U-path out past the smaller column, down to border column 0.
        int posY = (int)p1.y;
        if(p1.y > p2.y)
            posY = (int)p2.y;
        for (int y = (posY+incY); y > -1; y--)
        {
            temp1 = new Vector2(p1.x,y);
            temp2 = new Vector2(p2.x,y);
            if(curLevel.map[(int)temp1.x][(int)temp1.y] != DEFAULT_MIN
                || curLevel.map[(int)temp2.x][(int)temp2.y] != DEFAULT_MIN)
            {
                return false;
            }

            bool isCanMove1 = checkLineX((int)p1.y+incY,(int)temp1.y,(int)temp1.x,false);
            bool isCanMove2 = checkLineY((int)temp1.x,(int)temp2.x,(int)temp2.y,false);
            bool isCanMove3 = checkLineX((int)p2.y+incY,(int)temp2.y,(int)temp2.x,false);
            if(isCanMove1 && isCanMove2 && isCanMove3)
            {
                ResetPath(4,p1,temp1,temp2,p2);
                return true;
            }
        }
        return false;
    }
    /**
   * <summary>Kiem tra duòng thang co hinh chu U xuong duoi</summary>
   * <returns>if true =>null</returns>
   * */
    bool checkMoreBottom(Vector2 p1, Vector2 p2)
    {
        Vector2 temp1, temp2;
        int incX = -1;
        // U-path through rows with smaller index than both points, down to border row 0.
        int posX = (int)p1.x;
        if(p1.x > p2.x)
            posX = (int)p2.x;
        for (int x = (posX+incX); x > -1; x--)
        {
            temp1 = new Vector2(x,p1.y);
            temp2 = new Vector2(x,p2.y);
            if(curLevel.map[(int)temp1.x][(int)temp1.y] != DEFAULT_MIN
                || curLevel.map[(int)temp2.x][(int)temp2.y] != DEFAULT_MIN)
            {
                return false;
            }

            bool isCanMove1 = checkLineY((int)p1.x+incX,(int)temp1.x,(int)temp1.y,false);
            bool isCanMove2 = checkLineX((int)temp1.y,(int)temp2.y,(int)temp2.x,false);
            bool isCanMove3 = checkLineY((int)p2.x+incX,(int)temp2.x,(int)temp2.y,false);
            if(isCanMove1 && isCanMove2 && isCanMove3)
            {
                ResetPath(4,p1,temp1,temp2,p2);
                return true;
            }
        }
        return false;
    }
    /**
   * <summary>Kiem tra duòng thang co hinh chu U xuong trên</summary>
   * <returns>if true =>null</returns>
   * */
    bool checkMoreTop(Vector2 p1, Vector2 p2)
    {
        Vector2 temp1, temp2;
        int incX = 1;
        // U-path through rows with larger index than both points, up to border row row-1.
        int posX = (int)p1.x;
        if(p1.x < p2.x)
            posX = (int)p2.x;
        for (int x = (posX+incX); x < (curLevel.row); x++)
        {
            temp1 = new Vector2(x,p1.y);
            temp2 = new Vector2(x,p2.y);
            if(curLevel.map[(int)temp1.x][(int)temp1.y] != DEFAULT_MIN
                || curLevel.map[(int)temp2.x][(int)temp2.y] != DEFAULT_MIN)
            {
                return false;
            }

            bool isCanMove1 = checkLineY((int)p1.x+incX,(int)temp1.x,(int)temp1.y,false);
            bool isCanMove2 = checkLineX((int)temp1.y,(int)temp2.y,(int)temp2.x,false);
            bool isCanMove3 = checkLineY((int)p2.x+incX,(int)temp2.x,(int)temp2.y,false);
            if(isCanMove1 && isCanMove2 && isCanMove3)
            {
                ResetPath(4,p1,temp1,temp2,p2);
                return true;
            }
        }
        return false;
    }

    /// <summary>
	/// check 2 point in map
    /// </summary>
    bool checkTwoPoint(Vector2 p1, Vector2 p2)
    {
        // Tries the cheapest shapes first: neighbours, straight runs, one or two turns inside the
        // bounding rectangle, then U-paths outside it. Types are not compared here; callers do
        // that. Each successful branch writes pathResult through ResetPath.
        if (p1.x == p2.x && p1.y == p2.y)
            return false;
        Vector2 no_has = new Vector2(-1,-1);
        // Neighbours in the same row or column need no empty cells between them.
        if (p1.x == p2.x && (p1.y == p2.y+1 || p2.y == p1.y+1))
        {
            ResetPath(2,p1,p2,no_has,no_has);
            return true;
        }
        if (p1.y == p2.y && (p1.x == p2.x+1 || p2.x == p1.x+1))
        {
            ResetPath(2,p1,p2,no_has,no_has);
            return true;
        }
        // A straight run with only empty cells strictly between the two ends.
        if(p1.x == p2.x && checkLineX((int)p1.y,(int)p2.y,(int)p1.x,true))
        {
            ResetPath(2,p1,p2,no_has,no_has);
            return true;
        }
        if(p1.y == p2.y && checkLineY((int)p1.x,(int)p2.x,(int)p1.y,true))
        {
            ResetPath(2,p1,p2,no_has,no_has);
            return true;
        }
        if(checkRectX(p1,p2))
        {
            return true;
        }
        if(checkRectY(p1,p2))
        {
            return true;
        }
        if(checkMoreLeft(p1,p2))
        {
            return true;
        }
        if(checkMoreRight(p1,p2))
        {
            return true;
        }
        if(checkMoreTop(p1,p2))
        {
            return true;
        }
        if(checkMoreBottom(p1,p2))
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
	/// Reset the path.
	/// </summary>
    /// <param name="num">Number Point</param>
    /// <param name="p1">P1.</param>
    /// <param name="p2">P2.</param>
    /// <param name="p3">P3.</param>
    /// <param name="p4">P4.</param>
    void ResetPath(int num, Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
        // num gives how many of the points are path corners, and any count other than 2 to 4
        // leaves pathResult null.
        pathResult = new Vector2[num];
        switch(num)
        {
            case 2:
                pathResult[0] = p1;
                pathResult[1] = p2;
            break;
            case 3:
                pathResult[0] = p1;
                pathResult[1] = p2;
                pathResult[2] = p3;
            break;
            case 4:
                pathResult[0] = p1;
                pathResult[1] = p2;
                pathResult[2] = p3;
                pathResult[3] = p4;
            break;
            default:
                pathResult = null;
            break;
        }
    }

    /// <summary>
	/// Show the path.
	/// </summary>
    void ShowPath()
    {
        if(pathResult != null)
        {
            // Uses the same origin as DrawMap, so a path cell (row, col) lands at the tile
            // position (x + col*CellWidth, y + row*CellHeight).
            int x = (int)(-1*(CellWidth*((curLevel.col-1)/2f)));
            int y = (int)(-1*(CellHeight*(curLevel.row)/2f));
            float w = CellWidth;
            float h = CellHeight;

            for(int i = 0; i < (pathResult.Length-1); i++)
            {
                Vector3 p1 = new Vector3(x+pathResult[i].y*CellWidth,y+pathResult[i].x*CellHeight);
                Vector3 p2 = new Vector3(x+pathResult[i+1].y*CellWidth,y+pathResult[i+1].x*CellHeight);

                //Point 1
                GameObject point1 = (GameObject) Instantiate(pointPrefab,transform.position,Quaternion.identity);
                point1.transform.parent = listItems.transform;
                point1.transform.localPosition = p1;

                UISprite uis = point1.GetComponent<UISprite>();
                uis.MakePixelPerfect();
                // The cast is applied before dividing, so a cell of 75 pixels gives 25-pixel dots.
                uis.width = (int)w/3;
                uis.height = (int)h/3;
                uis.CalculateBounds();
                if(firstItem)
                {
                    uis.spriteName = firstItem.GetComponent<UISprite>().spriteName;
                }

                //Point 2
                GameObject point2 = (GameObject) Instantiate(pointPrefab,transform.position,Quaternion.identity);
                point2.transform.parent = listItems.transform;
                point2.transform.localPosition = p2;

                uis = point2.GetComponent<UISprite>();
                uis.MakePixelPerfect();
                uis.width = (int)w/3;
                uis.height = (int)h/3;
                uis.CalculateBounds();
                if(firstItem)
                {
                    uis.spriteName = firstItem.GetComponent<UISprite>().spriteName;
                }

                //Line
                GameObject line = (GameObject) Instantiate(pathPrefab,transform.position,Quaternion.identity);
                line.transform.parent = listItems.transform;
                uis = line.GetComponent<UISprite>();
                line.transform.localPosition = (p1+p2)/2f;

                uis.MakePixelPerfect();
                if(pathResult[i].y == pathResult[i+1].y)
                {
                    uis.width = (int)w/12;
                    uis.height = (int)(h*System.Math.Abs((int)(pathResult[i].x-pathResult[i+1].x)))+10;
                }
                else
                {
                    uis.width = (int)(w*System.Math.Abs((int)(pathResult[i].y-pathResult[i+1].y)))+10;
                    uis.height = (int)h/10;
                }
                uis.CalculateBounds();

                // TIME_RESEARCH/10 keeps each marker for 0.3 seconds.
                Destroy(line,TIME_RESEARCH/10.0f);
                Destroy(point1,TIME_RESEARCH/10.0f);
                Destroy(point2,TIME_RESEARCH/10.0f);
            }
        }
        else
        {
            Debug.Log("Path Null");
        }
    }
    //----- PlaySound -----
    private void PlayActionSound(AudioClip clip)
    {
        // Clicks and match feedback use their own source; assigning the clip and calling Play
        // restarts it.
        soundGame.actionSound.clip = clip;
        soundGame.actionSound.Play();
    }
    private void PlayLevelSound(AudioClip clip)
    {
        // Level events use a second source, separate from the action sounds.
        soundGame.levelSound.clip = clip;
        soundGame.levelSound.Play();
    }
    //----- Start App Ads --------
    /// <summary>
    /// Shows the ads, alternating between the two ad providers.
    /// </summary>
    private void ShowAds(bool isShowBanner = true)
    {
        // Starting from false, calls alternate between the interstitial coroutine and StartApp's
        // ad.
        if(isShowBanner)
        {
            GoogleMobileAdsScript.ShowBanner();
        }
        if(isShowStartApp)
        {
            StartApp.StartAppWrapper.showAd();
        }
        else
        {
            // Returning before the flip means the interstitial path is tried again on the next
            // call.
            if(isLoadAds)
                return;
            StartCoroutine(LoadAdsForGame());
        }
        isShowStartApp = !isShowStartApp;
        
    }
    IEnumerator LoadAdsForGame()
    {
        // Blocks new interstitial runs for about seven seconds: show, wait 3, request the next ad,
        // wait 4, then clear the flag.
        isLoadAds = true;
        GoogleMobileAdsScript.ShowInterstitial();
        yield return new WaitForSeconds(3);
        GoogleMobileAdsScript.RequestInterstitial();
        yield return new WaitForSeconds(4);
        isLoadAds = false;
    }
}
