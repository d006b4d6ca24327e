/*
 * Runs one round of a logo-guessing puzzle. It picks the logo for the current level from saved
 * progress, takes the answer word from the sprite's texture name, and builds sixteen letter tiles
 * plus an answer slot for each letter position. Start fixes the order: seed the random generator
 * per logo, load saved hint state, lay out tiles and slots, then replay saved deletions and
 * reveals onto them. Taps move letters from tiles to the first empty slot or back again, and tile
 * taps and the reveal and solve hints recheck the answer. Hint state goes to a JSON file per level
 * and logo, while coins, stars and the current logo are kept in ObscuredPrefs keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Relies on PlayUI, ParticleAtract and AudioSource components on the same GameObject, and on scene
/// objects found by name: WordDatabase, ImagePlace, GameServices, AdHandler, Scripts and
/// ScriptPlay.
/// </summary>
public class Game_Handler : MonoBehaviour {
    //class variabel
    private WordDatabase wordDB;
    /// <summary>
    /// Letters shown on the sixteen tiles, index for index with hurufButton.
    /// </summary>
    private string[] hurufLetter= new string[16];
    private Vector2 position = new Vector2(0, 0);
    private GameObject[] hurufButton;
    private string word;
    private string[] alphabet = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
    private string jawabanPlayer = string.Empty;
    /// <summary>
    /// Answer slots indexed by character position in word; entries stay null where the character is
    /// a dot, space, hyphen or apostrophe.
    /// </summary>
    private GameObject[] jawabanButton;
    private int indexHuruf;
    /// <summary>
    /// Tiles still in play for HintDeleteLetter, starting at 16 and dropping by three per
    /// successful use; saved with the hint state.
    /// </summary>
    private int remainingLetter = 16;

    //custom inspektor
    public GameObject hurufButtonPrefab;
    public GameObject jawabanButtonPrefab;
    public Text levelText;
    private GameObject parentJawabanButton;
    public GameObject parentJawabanAtas;
    public GameObject parentJawabanTengah;
    public GameObject parentJawabanBawah;
    public GameObject parentHurufAtas;
    public GameObject parentHurufBawah;
    public Sprite[] winTittleObjs;
    public Image winTittle;
    public Sprite[] starSprites;
    public Image starOnPlay;
    private bool slashFounded;
    private int positionSlash;
    /// <summary>
    /// Number of filled positions, with separators counted from the start, so it equals word.Length
    /// when the board is full.
    /// </summary>
    private int lettersPressed=0;
    private string[] jawabanPlayerArray;
    private bool win;
    public GameObject rightAnswerPanel;
    public Text wordRight;
    private int testPersist;
    /// <summary>
    /// 1 marks a slot filled by a reveal, whether from the hint or from the long-name surplus;
    /// indexed by word position and saved.
    /// </summary>
    private int[] indexJawabanReveal;
    /// <summary>
    /// 1 marks a tile removed by a hint; indexed like hurufButton and saved.
    /// </summary>
    private int[] indexHurufDelete;
    private int hintDelete;
    private int hintReveal;
    public Text coinAddText;
    public Text scoreAddText;

    public Text coinAddBigText;
    public Text scoreAddBigText;

    /// <summary>
    /// Number of answer characters that need a tile, set in SepareWord.
    /// </summary>
    private int hurufTanpaSpasi;
    private int sisaHurufLebih;
    /// <summary>
    /// 1 marks surplus letters of a name longer than sixteen tiles; those letters are kept off the
    /// tiles and shown in their slots instead.
    /// </summary>
    private int[] indexSisaJawabanReveal;

    //staticclass
    public static int currentLevel;
    public static int  jumlahLogo;
    /// <summary>
    /// Wrong full-board attempts since Start; it is not saved and starts at zero on each load of
    /// the round.
    /// </summary>
    private int counterSalah;
    private int scoreEarn;

    public Button btnVideoPlay;
    
    public AudioClip hintClip, hintdelClip;

    private void Awake() {
        // Read in Awake so currentLevel is set before Start builds keys from it.
        currentLevel = ObscuredPrefs.GetInt("CurrentLevel");
    }
    void Start() {
        counterSalah = 0;
        // Seeding with the logo's index plus one makes the tile shuffle in SepareWord come out the
        // same on each visit to this logo, so saved tile indices in indexHurufDelete still point
        // at the same letters.
        UnityEngine.Random.seed = ObscuredPrefs.GetInt("LevelWord" +currentLevel) + 1;
        wordDB = GameObject.Find("WordDatabase").GetComponent<WordDatabase>();
        jumlahLogo = wordDB.image.Length;
        // Must come first because the arrays below are sized from word.
        setImageAndWord();
        hurufButton = new GameObject[16];
        indexHurufDelete = new int[16];
        jawabanButton = new GameObject[word.Length];
        // Reveal arrays hold 30 entries indexed by word position, so names up to 30 characters
        // fit; Load may replace them with saved arrays.
        indexJawabanReveal = new int[30];
        indexSisaJawabanReveal = new int[30];
        // Load runs before SepareWord so that saved surplus reveals keep those letters off the
        // tiles.
        Load();
        SepareWord();
        veryLongWordCheck();
        AnswerFields();
        CekDeleteHuruf();
        CekRevealJawaban();
        ShowNotifRate();
    }
    void Update() {
        ClickDetections();
        //reset logo progress
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Space)) {
            ObscuredPrefs.DeleteAll();
            Reset();
            Save();
        }
    }

    //custom fungsi
    void setImageAndWord() {
        if (ObscuredPrefs.HasKey("LevelWord" +currentLevel)) {
            // Texture names carry the one-based index and an underscore as a prefix; for index 2,
            // "3_Blue Bird" becomes "3_BLUE BIRD" and then "BLUE BIRD". Replace removes every
            // occurrence of that prefix text.
            word = wordDB.image[ObscuredPrefs.GetInt("LevelWord" +currentLevel)].texture.name.ToUpper();
            word=word.Replace((ObscuredPrefs.GetInt("LevelWord" +currentLevel) + 1).ToString() + "_",string.Empty);
        } else {
            // First visit to this level: the logo index is stored as 0, so the first sprite is
            // used.
            ObscuredPrefs.SetInt("LevelWord" +currentLevel, 0);
            word = wordDB.image[0].texture.name.ToUpper();
            word = word.Replace((ObscuredPrefs.GetInt("LevelWord" +currentLevel) + 1).ToString() + "_",string.Empty);
        }
        levelText.text = "LOGO "+ (ObscuredPrefs.GetInt("LevelWord" + currentLevel) + 1);
        Image image = GameObject.Find("ImagePlace").GetComponent<Image>();
        image.sprite = wordDB.image[ObscuredPrefs.GetInt("LevelWord" + currentLevel)];
    }
    void SepareWord() {
        for (int i = 0; i < word.Length; i++) {
            if(word[i].ToString()!=" ") {
                if(word[i].ToString()!="-") {
                    if(word[i].ToString()!="'") { 
                        // Counts every character except space, hyphen and apostrophe, so dots are
                        // counted here even though they get no answer slot.
                        hurufTanpaSpasi++;
                    }
                }
            }
        }
        // Only sixteen tiles exist, so for a name with more than sixteen letters the surplus is
        // pre-revealed in the answer slots. The flag, kept per logo, stops this from running again
        // on a later visit, because the chosen positions are already saved to file. Reseeding
        // afterwards gives the tiles the same shuffle as on a later visit. For example, 19 letters
        // gives 3 pre-revealed slots.
        if (hurufTanpaSpasi > 16 && ObscuredPrefs.GetInt("RandomHurufGenerate" + currentLevel + "_" + ObscuredPrefs.GetInt("LevelWord" + currentLevel)) != 1) {
            sisaHurufLebih = hurufTanpaSpasi - 16;
            for (int i = 0; i < sisaHurufLebih; i++) {
                RandomRevealWordSisa();
            }
            ObscuredPrefs.SetInt("RandomHurufGenerate" + currentLevel + "_" + ObscuredPrefs.GetInt("LevelWord" + currentLevel), 1);
            Save();
            UnityEngine.Random.seed = ObscuredPrefs.GetInt("LevelWord" + currentLevel) + 1;
        }
        // Each remaining character is dropped into a random free tile slot, except positions
        // pre-revealed for long names. Dots pass these checks as well and are replaced later by
        // ArraySpaceFilling.
        for (int i = 0; i < word.Length; i++) {
            indexHuruf = i;
            if (indexSisaJawabanReveal[i] != 1) {
                if (word[i].ToString() != " ") {
                    if (word[i].ToString() != "-") {
                        if (word[i].ToString() != "'") {
                            CombineLetters();
                        }
                    }
                } 
            }
        }
        ArraySpaceFilling();
        InstantiateButtonLetter();     
    }
    /// <summary>
    /// Draws random slots among the sixteen and retries by recursion until it hits an empty one. It
    /// only ends while some slot is still null, so at most sixteen characters may be placed.
    /// </summary>
    private void CombineLetters() {
        int rnd=UnityEngine.Random.Range(0,16);
        if (hurufLetter[rnd]==null) {
            hurufLetter[rnd]=word[indexHuruf].ToString();
        } else {
            CombineLetters();
        }
    }
    /// <summary>
    /// Turns every empty slot, and any slot holding a space, dot, hyphen or apostrophe, into a
    /// random A to Z decoy, so all sixteen tiles show a letter. For a five-letter name, eleven
    /// tiles become decoys.
    /// </summary>
    private void ArraySpaceFilling() {
        for(int i=0;i<16;i++) {
            if(hurufLetter[i]==null||hurufLetter[i]==" "||hurufLetter[i]=="."||hurufLetter[i]=="-"||hurufLetter[i]=="'") {
                int rnd=UnityEngine.Random.Range(0,alphabet.Length);
                hurufLetter[i]=alphabet[rnd];
            }
        }
    }
    /// <summary>
    /// Tiles 0 to 7 go to the top row and 8 to 15 to the bottom row; the index in hurufButton is
    /// the one used by hurufLetter and indexHurufDelete.
    /// </summary>
    private void InstantiateButtonLetter() {
        for (int i = 0; i < 16; i++) {
            hurufButton[i] = Instantiate(hurufButtonPrefab);
            RectTransform rectTr = hurufButton[i].GetComponent<RectTransform>();
            if(i>=0&&i<8) { 
                rectTr.SetParent(parentHurufAtas.transform);
            } else if(i>=8&&i<16) {
                rectTr.SetParent(parentHurufBawah.transform);
            }
            rectTr.localScale = new Vector3(1, 1, 1);
            // ClickDetections recognises tiles by the "buttonLeter" part of this name.
            hurufButton[i].name = hurufLetter[i] + "_buttonLeter";
            hurufButton[i].GetComponentInChildren<Text>().text = hurufLetter[i];
        }
    }
    /// <summary>
    /// Starts lettersPressed at the count of dots, spaces, hyphens and apostrophes, so it reaches
    /// word.Length once every letter slot is filled. For "A-B C" the count starts at 2.
    /// </summary>
    private void veryLongWordCheck() {
        for(int i=0;i<word.Length;i++) {
            // Only the first "." is recorded, but every "." is counted in lettersPressed.
            if(word[i].ToString()=="."&&!slashFounded) {
                positionSlash=i;
                slashFounded=true;
            }
            if(word[i].ToString()==".") {
                lettersPressed++;
            }
            if(word[i].ToString()==" ") {
                lettersPressed++;
            }
            if(word[i].ToString()=="-") {
                lettersPressed++;
            }
            if(word[i].ToString()=="'") {
                lettersPressed++;
            }
        }
    }

    /// <summary>
    /// Creates the answer row objects in word order. A slot is made and stored in jawabanButton at
    /// its word index only for letters. Hyphens, apostrophes and, for names of more than three
    /// words, spaces get transparent placeholders that are not stored; dots and the remaining
    /// spaces get nothing.
    /// </summary>
    void AnswerFields() {
        int parentBtnGroupId = 0;


        string[] arr=word.Split(' ');
        for (int i = 0; i < word.Length; i++) {
            
                // With more than three words, the first word goes to the top row, words two and
                // three to the middle, and the rest to the bottom. For "A BB CC DD", index 2
                // (first B) moves to the middle because 2 > 1, and index 8 (first D) to the bottom
                // because 8 > 1+2+2+2.
                if (arr.Length>3) {
                    if (i> arr[0].Length && parentBtnGroupId == 0) {
                            parentBtnGroupId = 1;
                        } else if (i > arr[0].Length + arr[1].Length + arr[2].Length + 2 && parentBtnGroupId == 1) {
                            parentBtnGroupId = 2;
                        }
                } else {
                    // With up to three words, each space moves on to the next row, so each word
                    // gets its own row.
                    if (word[i].ToString()==" ") {
                        parentBtnGroupId++;
                    }
                }

            if(parentBtnGroupId==0) {
                parentJawabanButton=parentJawabanAtas;
            } else if(parentBtnGroupId==1) { 
                // Rows below the top are activated only once the grouping reaches them.
                parentJawabanTengah.SetActive(true);
                parentJawabanButton=parentJawabanTengah;
            } else 
                if(parentBtnGroupId==2) { 
                parentJawabanBawah.SetActive(true);
                parentJawabanButton=parentJawabanBawah;
            }
            
            if (word[i].ToString()!=" ") {
                if (word[i].ToString()!=".") {
                    if (word[i].ToString()!="-") {
                        if (word[i].ToString()!="'") {
                            jawabanButton[i]=Instantiate(jawabanButtonPrefab);
                            RectTransform rectTr = jawabanButton[i].GetComponent<RectTransform>();
                            rectTr.SetParent(parentJawabanButton.transform);
                            rectTr.localScale = new Vector3(1,1,1);
                            jawabanButton[i].name = word[i].ToString() + "_fieldAnswer";
                        }
                    }
                }
            }
            // These placeholders are named Strip, Petik and Spasi, which lack "fieldAnswer", so
            // taps on them are ignored.
            if (word[i].ToString()=="-") {
               GameObject obj= Instantiate(jawabanButtonPrefab);
               obj.GetComponent<Image>().color=new Color(1,1,1,0);
                obj.GetComponentInChildren<Text>().text="-";
                obj.GetComponentInChildren<Text>().color=new Color(0,0,0,1);
                RectTransform rectTr = obj.GetComponent<RectTransform>();
                rectTr.SetParent(parentJawabanButton.transform);
                rectTr.localScale=new Vector3(1,1,1);
                obj.name="Strip";
            } else if(word[i].ToString()=="'") {
                GameObject obj=Instantiate(jawabanButtonPrefab);
                obj.GetComponent<Image>().color=new Color(1,1,1,0);
                obj.GetComponentInChildren<Text>().text="'";
                obj.GetComponentInChildren<Text>().color=new Color(0,0,0,1);
                RectTransform rectTr = obj.GetComponent<RectTransform>();
                rectTr.SetParent(parentJawabanButton.transform);
                rectTr.localScale=new Vector3(1,1,1);
                obj.name="Petik";
            } else if (word[i] .ToString()==" "&& arr.Length>3)  {
                GameObject obj=Instantiate(jawabanButtonPrefab);
                obj.GetComponent<Image>().color=new Color(1,1,1,0);
                obj.GetComponentInChildren<Text>().text=" ";
                obj.GetComponentInChildren<Text>().color=new Color(0,0,0,1);
                RectTransform rectTr = obj.GetComponent<RectTransform>();
                rectTr.SetParent(parentJawabanButton.transform);
                rectTr.localScale=new Vector3(1,1,1);
                obj.name="Spasi";
            }
        }
    }
    /// <summary>
    /// On release of the left mouse button, raycasts at the 2D world point under the pointer and
    /// acts on the hit object's name.
    /// </summary>
    void ClickDetections() {
        if (Input.GetMouseButtonUp(0)) {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)), Vector2.zero);
            Boolean huruf=false;
            if (hit.collider!=null) {
                GameObject obj = hit.collider.gameObject;
                if (obj.name.Contains("buttonLeter")) {
                    if(!win) {
                        //loop on buttonLetter word
                        for(int i=0 ;i<word.Length;i++) {
                            // Only the first empty slot in word order receives the letter; huruf
                            // stops the same tap from filling later slots. If no slot is empty the
                            // tap changes nothing, but the answer is still checked.
                            if(!huruf) { 
                                //if clicked on a letter (dont need it on blank/spasi/strip/petik)
                                if(word[i].ToString()!=".") {
                                    if(word[i].ToString()!=" ") {
                                        if(word[i].ToString()!="-") {
                                            if(word[i].ToString()!="'") { 
                                                if (jawabanButton[i].GetComponentInChildren<Text>().text==string.Empty) {
                                                    jawabanButton[i].GetComponentInChildren<Text>().text = obj.GetComponentInChildren<Text>().text;
                                                    jawabanButton[i].GetComponent<Collider2D>().enabled = true;
                                                    jawabanButton[i].GetComponent<Animator>().SetTrigger("Zoom");
                                                    // Turning off the tile's collider takes it out of
                                                    // the raycast and marks it as placed; the slot-tap
                                                    // branch looks for tiles in exactly this state.
                                                    obj.GetComponent<Collider2D>().enabled = false;
                                                    obj.GetComponent<Button>().interactable = false;
                                                    huruf=true;
                                                    lettersPressed++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    ChecksWinOrLose();
                    }
                } else if (obj.name.Contains("fieldAnswer") ) {
                    if (!win) {
                        for (int i = 0; i < hurufButton.Length; i++) {
                            if (!hurufButton[i].GetComponent<Collider2D>().enabled) {
                                // Matches by letter, not by which tile filled the slot. After the
                                // first match clears the slot its text is empty, so later tiles no
                                // longer match and one tile comes back per tap.
                                if (hurufButton[i].GetComponentInChildren<Text>().text == obj.transform.GetComponentInChildren<Text>().text) {
                                    obj.transform.GetComponentInChildren<Text>().text = string.Empty;
                                    obj.GetComponent<AudioSource>().Play();
                                    hurufButton[i].GetComponent<Button>().interactable = true;
                                    //istilah tuk ngerefresh button letter tuk bisa clear balike
                                    hurufButton[i].GetComponent<Button>().enabled = false;
                                    hurufButton[i].GetComponent<Button>().enabled = true;
                                    hurufButton[i].GetComponent<Collider2D>().enabled = true;
                                    lettersPressed--;
                                }
                            }
                        }
                    } 
                }
            }
        }
    }
    /// <summary>
    /// Rebuilds the player's answer from the slots and compares it with word. Separators are copied
    /// straight from word, so only letter slots can differ. On a match it scores, saves and moves
    /// this level on to the next unanswered logo; otherwise a full board counts as a wrong answer.
    /// </summary>
    void ChecksWinOrLose() {
        Boolean wrongGuess=false;
        if (!win) {
            jawabanPlayerArray = new string[jawabanButton.Length];
            for (int i=0;i<word.Length;i++) {
                if (word[i].ToString()==" ") {
                    jawabanPlayerArray[i]=" ";
                } else if (word[i].ToString()==".") {
                    jawabanPlayerArray[i]=".";
                } else if(word[i].ToString()=="-") {
                    jawabanPlayerArray[i]="-";
                } else if(word[i].ToString()=="'") {
                    jawabanPlayerArray[i]="'";
                } else {
                    jawabanPlayerArray[i]=jawabanButton[i].GetComponentInChildren<Text>().text;
                }
            }
            for (int i=0;i<word.Length;i++) {
                if (!win) {
                    jawabanPlayer=string.Join(string.Empty, jawabanPlayerArray);
                    //final check
                    if (jawabanPlayer==word) {
                        // Stars come from wrong attempts this session: 0 or 1 gives 3 stars and
                        // 100 points, 2 to 4 gives 2 and 80, 5 or more gives 1 and 60.
                        int star=0;
                        win=true;
                        //bintang berapa
                        if(counterSalah>=5) {
                            scoreEarn=60;
                            star = 1;
                        }
                        else if(counterSalah>=2) {
                            scoreEarn=80;
                            star=2;
                        }
                        else { 
                            scoreEarn=100;
                            star=3;
                        }

                        // star is 1 to 3 here, so starSprites needs at least three entries.
                        starOnPlay.sprite = starSprites[star-1];

                        Invoke("ShowRightPanel",0.5f);
                        // The stored value is the star count, so any nonzero IsAnswered marks the
                        // logo solved; the advance loop below depends on that.
                        ObscuredPrefs.SetInt("IsAnswered"+currentLevel+"_"+ObscuredPrefs.GetInt("LevelWord"+currentLevel),star);
                        ObscuredPrefs.SetInt("CompletedLogo"+ currentLevel, ObscuredPrefs.GetInt("CompletedLogo"+ currentLevel) + 1);
                        // Reset then Save writes cleared hint state to this logo's file. This and
                        // the flag deletion must run before LevelWord advances, because both build
                        // their keys from it.
                        Reset();
                        Save();
                        if(hurufTanpaSpasi>16) {
                            ObscuredPrefs.DeleteKey("RandomHurufGenerate"+currentLevel+"_"+ObscuredPrefs.GetInt("LevelWord"+currentLevel));
                        }
                        MainMenuUI.menuLogo.GetComponentInChildren<LogoMenu>().UpdateLogo(ObscuredPrefs.GetInt("LevelWord"+currentLevel));
                        CekUnlockLevel();
                        GameObject.Find("GameServices").GetComponent<GameServices>().CheckAchievement();
                        GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowNative();

                        wordRight.text=word;
                        // Moves to the next logo index whose IsAnswered is zero. From 4, with logo
                        // 5 answered and 6 not, LevelWord becomes 6.
                        if(ObscuredPrefs.GetInt("LevelWord"+currentLevel)<wordDB.image.Length) {
                            int lvl=ObscuredPrefs.GetInt("LevelWord"+currentLevel);
                            lvl++;
                            int answ=ObscuredPrefs.GetInt("IsAnswered"+currentLevel+"_"+lvl);
                            while(answ!=0) {
                                lvl++;
                                answ=ObscuredPrefs.GetInt("IsAnswered"+currentLevel+"_"+lvl);
                            }
                            ObscuredPrefs.SetInt("LevelWord"+currentLevel, lvl);
                        }
                    }
                }
            }
        }

        // A full board that is not a win counts as a wrong guess. The last position must be filled
        // or be a non-letter, and lettersPressed must equal word.Length. counterSalah feeds the
        // star rating.
        if ( (jawabanButton[word.Length-1]==null || jawabanButton[word.Length-1].GetComponentInChildren<Text>().text!=string.Empty) && !win && lettersPressed== word.Length && !wrongGuess) {
            GetComponent<PlayUI>().WrongAnswer();
            wrongGuess=true;
            counterSalah++;
        }
    }
    /// <summary>
    /// Invoked half a second after a win; awards 10 coins and the scoreEarn set by ChecksWinOrLose.
    /// </summary>
    public void ShowRightPanel() {
        PlayUI playUI = GetComponent<PlayUI>();
        playUI.HideMenuBar();
        winTittle.sprite=winTittleObjs[UnityEngine.Random.Range(0, winTittleObjs.Length)];
        playUI.levelAnim.SetTrigger("Right");
        GetComponent<ParticleAtract>().StartCoinParticle();
        playUI.SoundRightAnswer();
        AddCoinScoreWin(10, scoreEarn);
    }
    /// <summary>
    /// Costs 60 coins and needs at least one unfilled position. It draws random positions and
    /// retries by recursion when the pick is a separator or a filled slot, until it reaches an
    /// empty letter slot.
    /// </summary>
    public void HintRevealLetter() {
        if(lettersPressed<word.Length) {
            if (ObscuredPrefs.GetInt("Coin") >= 60) {
                    int rnd = UnityEngine.Random.Range(0, jawabanButton.Length);
                    //checkif haveSpace && dont reveal space
                    if (word[rnd].ToString() != ".") {
                        if (word[rnd].ToString() != " ") {
                            if (word[rnd].ToString() != "-") {
                                if (word[rnd].ToString() != "'") {
                                    if (jawabanButton[rnd].GetComponentInChildren<Text>().text == string.Empty) {
                                        jawabanButton[rnd].GetComponentInChildren<Text>().text = word[rnd].ToString();
                                        // The revealed slot's collider is turned off so the player
                                        // cannot tap it clear, and indexJawabanReveal records it
                                        // for the next Load.
                                        jawabanButton[rnd].GetComponent<Collider2D>().enabled = false;
                                        indexJawabanReveal[rnd] = 1;
                                        GlobalValue.MinCoin(60);
                                        //delete letter on letterremain;
                                        Boolean delAlready = false;
                                        Boolean huruf = false;
                                        for (int i = 0; i < hurufButton.Length; i++) {
                                            if (hurufButton[i].GetComponent<Button>().interactable && !delAlready) {
                                                if (hurufButton[i].GetComponent<Collider2D>().enabled) {
                                                    if (hurufButton[i].GetComponentInChildren<Text>().text == jawabanButton[rnd].GetComponentInChildren<Text>().text) {
                                                        hurufButton[i].GetComponent<Button>().interactable = false;
                                                        hurufButton[i].GetComponent<Collider2D>().enabled = false;
                                                        indexHurufDelete[i] = 1;
                                                        delAlready = true;
                                                    }
                                                }
                                            }
                                        }
                                        if (!delAlready) {
                                            for (int i = 0; i < jawabanButton.Length; i++) {
                                                if (jawabanButton[i] != null) {
                                                    if (!delAlready && i != rnd) {
                                                        if (jawabanButton[i].GetComponentInChildren<Text>().text == jawabanButton[rnd].GetComponentInChildren<Text>().text) {
                                                            jawabanButton[i].GetComponentInChildren<Text>().text = string.Empty;
                                                            jawabanButton[i].GetComponent<Collider2D>().enabled = false;
                                                            delAlready = true;
                                                            huruf = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                            // Clearing another slot while filling this one leaves
                                            // the filled count unchanged, so lettersPressed only
                                            // grows when a tile was retired.
                                            if (!huruf)
                                                lettersPressed++;
                                        ChecksWinOrLose();
                                        jawabanButton[rnd].GetComponent<Animator>().SetTrigger("Reveal");
                                    } else {
                                        HintRevealLetter();
                                    }
                                }else {
                                HintRevealLetter();
                            }
                            }else {
                                HintRevealLetter();
                            }
                        }
                        else {
                        HintRevealLetter();
                    }
                    }
                        SndHintCoin();
                        Save();
                } else {
                    ShowNotifCoin();
                }
            }
     }
    /// <summary>
    /// Costs 40 coins and removes three decoy tiles. It runs only while at least three decoys
    /// remain: remainingLetter counts tiles in play and hurufTanpaSpasi the tiles the answer needs.
    /// With a 10-letter name, two uses succeed (6, then 3 spare), and a third deducts nothing but
    /// still saves.
    /// </summary>
    public void HintDeleteLetter() {
        if(ObscuredPrefs.GetInt("Coin")>=40) {
            if(remainingLetter-hurufTanpaSpasi>=3) {
                // Protects one tile per answer character: each character marks the first unmarked
                // tile with the same text, so a name with two A's protects two A tiles.
                int[] indexAnswerLetter=new int[16];
                //add index every match letter
                for(int i=0;i<word.Length;i++) { 
                    for(int j=0;j<hurufButton.Length;j++) {
                        if(word[i].ToString()==hurufButton[j].GetComponentInChildren<Text>().text) {//selama letter sama
                            if(indexAnswerLetter[j]!=1) { 
                                indexAnswerLetter[j]=1;
                                break;
                            } 
                        }
                    }
                }
                for(int i=0;i<3;i++) {
                    DeleteLetter(indexAnswerLetter);
                    remainingLetter--;
                }
                GlobalValue.MinCoin(40);
                SndHintDel();
            }
            Save();
        } else {
            ShowNotifCoin();
        }
    }
    /// <summary>
    /// Picks random tiles, retrying by recursion, until it finds one that is neither protected nor
    /// already deleted. A free tile plays its Delete animation and is disabled. A tile already
    /// placed in a slot instead has the first slot holding its letter cleared. The remainingLetter
    /// check in the caller is what keeps a candidate available.
    /// </summary>
    private void DeleteLetter(int[] indexLetter) {
            int rnd=UnityEngine.Random.Range(0,hurufButton.Length);
                if (hurufButton[rnd].GetComponent<Button>().interactable ) { 
                    if (indexLetter[rnd]!=1 && indexHurufDelete[rnd]!=1) {
                        // The Button becomes non-interactable only after 1.8 seconds, but the
                        // collider goes off at once, so ClickDetections ignores the tile
                        // immediately.
                        StartCoroutine(DelayedInteractableBtn(1.8f, hurufButton[rnd].GetComponent<Button>()));
                        hurufButton[rnd].GetComponent<Animator>().SetTrigger("Delete");
                        hurufButton[rnd].GetComponent<Collider2D>().enabled=false;
                        indexHurufDelete[rnd]=1;
                    } else {
                        DeleteLetter(indexLetter);
                    }
                } else if(!hurufButton[rnd].GetComponent<Button>().interactable){
                    if(indexLetter[rnd]!=1 && indexHurufDelete[rnd]!=1) {
                    for(int j=0;j<jawabanButton.Length;j++) {
                            if(jawabanButton[j]!=null) { 
                                if(hurufButton[rnd].GetComponentInChildren<Text>().text==jawabanButton[j].GetComponentInChildren<Text>().text) {
                                   jawabanButton[j].GetComponentInChildren<Text>().text=string.Empty;
                                   // The tile stays disabled and is marked deleted, and
                                   // lettersPressed drops because a filled slot was emptied.
                                   lettersPressed--;
                                   indexHurufDelete[rnd]=1;
                                   break;
                                }
                            }
                        }
                        
                    } else {
                        DeleteLetter(indexLetter);
                    }
                }
    }
    /// <summary>
    /// Costs 200 coins: writes the correct letter into every letter slot, marks the board full and
    /// runs the answer check, which then records the win.
    /// </summary>
    public void HintSolveWord() {
        if(ObscuredPrefs.GetInt("Coin")>=200) {
            //reveal
            for(int i=0;i<word.Length;i++) {
                if(word[i].ToString()!=" ") {
                    if(word[i].ToString()!=".") {
                        if(word[i].ToString()!="-") {
                            if(word[i].ToString()!="'") { 
                                jawabanButton[i].GetComponent<Animator>().SetTrigger("Reveal");
                                jawabanButton[i].transform.GetComponentInChildren<Text>().text = word[i].ToString();
                            }
                        }
                    }
                }
            }
            lettersPressed=word.Length;
            SndHintCoin();
            GlobalValue.MinCoin(200);
            ChecksWinOrLose();
        } else {
            ShowNotifCoin();
        }
    }

    /// <summary>
    /// Writes hint state as JSON to a file in persistentDataPath named by level and logo index.
    /// Load reads the same name, so LevelWord must still point at this logo when saving.
    /// </summary>
    private void Save() {
        LevelData data= new LevelData();
        data.indexJawabanReveal=indexJawabanReveal;
        data.indexHurufDelete=indexHurufDelete;
        data.remainingLetter=remainingLetter;
        data.indexSisaJawabanReveal=indexSisaJawabanReveal;
        File.WriteAllText(Application.persistentDataPath+"/wordData"+currentLevel+"_"+ObscuredPrefs.GetInt("LevelWord"+currentLevel)+".dat", JsonUtility.ToJson(data));
    }
    /// <summary>
    /// Keeps the fresh arrays from Start when the file is missing, cannot be parsed
    /// (ArgumentException) or parses to null; otherwise replaces them with the saved values.
    /// </summary>
    private void Load() {
        if (File.Exists(Application.persistentDataPath+"/wordData"+currentLevel+"_"+ObscuredPrefs.GetInt("LevelWord"+currentLevel)+".dat")) {
            //GameData
            LevelData data;
            try {
                data = JsonUtility.FromJson<LevelData>(File.ReadAllText(Application.persistentDataPath+"/wordData"+currentLevel+"_"+ObscuredPrefs.GetInt("LevelWord"+currentLevel)+".dat"));
            } catch (ArgumentException) {
                return;
            }
            if (data == null) {
                return;
            }
            //GameData
            indexJawabanReveal=data.indexJawabanReveal;
            indexHurufDelete=data.indexHurufDelete;
            remainingLetter=data.remainingLetter;
            indexSisaJawabanReveal=data.indexSisaJawabanReveal;
        }
    }
    /// <summary>
    /// Returns all hint state to a fresh board with sixteen tiles in play; Save must follow for the
    /// file to change.
    /// </summary>
    private void Reset() {
        Array.Clear(indexHurufDelete, 0,indexHurufDelete.Length);
        Array.Clear(indexJawabanReveal, 0, indexJawabanReveal.Length);
        Array.Clear(indexSisaJawabanReveal, 0, indexSisaJawabanReveal.Length);
        remainingLetter = 16;
    }
    /// <summary>
    /// Replays saved reveals, including the surplus letters of long names, onto the slots made by
    /// AnswerFields. Each one locks its slot and adds one to lettersPressed.
    /// </summary>
    private void CekRevealJawaban() {
        for(int i=0;i<jawabanButton.Length;i++) {
            if(jawabanButton[i]!=null) {
                if(indexJawabanReveal[i] == 1) {
                    jawabanButton[i].transform.GetComponentInChildren<Text>().text = word[i].ToString();
                    jawabanButton[i].GetComponent<Collider2D>().enabled=false;
                    lettersPressed++;
                }
            }
        }
    }
    /// <summary>
    /// Reapplies saved deletions to the tiles; the indices line up because the seeded shuffle
    /// rebuilds the same tile order.
    /// </summary>
    private void CekDeleteHuruf() {
        for(int i=0;i<hurufButton.Length;i++) {
            if(indexHurufDelete[i]==1) {
                hurufButton[i].GetComponent<Button>().interactable=false;
                hurufButton[i].GetComponent<Collider2D>().enabled=false;
            }
        }
    }
    /// <summary>
    /// Shows the same +coin and +score amounts on the in-game labels and on the win panel.
    /// </summary>
    private void AddCoinScoreWin(int coinAdd, int scoreAdd) {
        GlobalValue.AddCoin(coinAdd);
        GlobalValue.AddScore(scoreAdd);
        coinAddText.text="+"+coinAdd.ToString();
        scoreAddText.text="+"+scoreAdd.ToString();
        //winning panel
        coinAddBigText.text="+"+coinAdd.ToString();
        scoreAddBigText.text="+"+scoreAdd.ToString();
    }
    /// <summary>
    /// Marks one random position, other than a space, hyphen or apostrophe and not yet revealed, in
    /// both reveal arrays, retrying by recursion. indexSisaJawabanReveal keeps that letter off the
    /// tiles, and indexJawabanReveal gets it shown in its slot.
    /// </summary>
    private void RandomRevealWordSisa() {
        int rnd = UnityEngine.Random.Range(0, word.Length);
        if(word[rnd].ToString() != " ") {
            if(word[rnd].ToString() != "-") {
                if(word[rnd].ToString() != "'") {
                    if(indexJawabanReveal[rnd] != 1) {
                        indexJawabanReveal[rnd] = 1;
                        indexSisaJawabanReveal[rnd] = 1;
                    } else {
                        RandomRevealWordSisa();
                    }
                } else {
                    RandomRevealWordSisa();
                }
            } else {
                RandomRevealWordSisa();
            }
        } else {
            RandomRevealWordSisa();
        }
    }
    
    /// <summary>
    /// Counts solved logos across all levels in SemuaCompleted and opens one more level per five
    /// solves, up to 28. With 12 solves, 12/5+1 = 3, so levels 2 and 3 are opened if still closed,
    /// with a notice for each.
    /// </summary>
    private void CekUnlockLevel() {
        if(!ObscuredPrefs.HasKey("SemuaCompleted")) {
            ObscuredPrefs.SetInt("SemuaCompleted", 0);
        }
        ObscuredPrefs.SetInt("SemuaCompleted", ObscuredPrefs.GetInt("SemuaCompleted") +1);
        int hitungLogoSelesai = ObscuredPrefs.GetInt("SemuaCompleted");
        int jmlLogoPerLevel = 5;
        int jmlLevel = 28;
        int jmlLvlTerbuka = hitungLogoSelesai / jmlLogoPerLevel + 1;
        if(jmlLvlTerbuka <= jmlLevel) {
            for(int i = 2; i <= jmlLvlTerbuka; i++) {
                if(ObscuredPrefs.GetInt("IsOpen" + i) == 0) {
                    GameObject.Find("Scripts").GetComponent<MainMenuUI>().ShowNotif();
                    ObscuredPrefs.SetInt("IsOpen" + i, 1);
                }
            }
        }

    }

    private void SndHintCoin() {
        GetComponent<AudioSource>().clip = hintClip;
        GetComponent<AudioSource>().Play();
    }

    private void SndHintDel() {
        GetComponent<AudioSource>().clip = hintdelClip;
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Started by DeleteLetter so the tile keeps its interactable state for the given delay before
    /// it is turned off.
    /// </summary>
    public IEnumerator DelayedInteractableBtn(float delay, Button button) {
        yield return new WaitForSeconds(delay);
        button.interactable = false;
    }

    public void WatchVideoPlay() {
        GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowVideoReward();
    }

    public void DisableBtnVid() {
        btnVideoPlay.interactable = false;
    }

    public void ShowNotifCoin() {
        GameObject.Find("ScriptPlay").GetComponent<PlayUI>().ShowNotifCoin();
    }

    /// <summary>
    /// Shows the rating prompt when the ShowNotif flag is set and the player has not rated, then
    /// clears the flag so it is not shown again until the flag is set once more.
    /// </summary>
    public void ShowNotifRate() {
        if(ObscuredPrefs.GetInt("ShowNotif") == 1 && ObscuredPrefs.GetInt("Rated") != 1) {
            GameObject.Find("ScriptPlay").GetComponent<PlayUI>().ShowNotifRate();
            ObscuredPrefs.SetInt("ShowNotif", 0);
        }
    }
}
