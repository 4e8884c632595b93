using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// Manages the gameplay
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Will practically called this object
    /// </summary>
    public static GameManager Instance;

    [Header("Player")]

    /// <summary>
    /// Indicators of player's HP
    /// </summary>
    public GameObject[] hearts;

    /// <summary>
    /// Player's HP number
    /// </summary>
    private int _currentHearts;

    /// <summary>
    /// Shows if the player types a wrong character
    /// </summary>
    public Image wrongPickIndicatorImage;

    [Header("Enemy")]

    /// <summary>
    /// Changes boss sprite's color when takes damage
    /// </summary>
    public SpriteRenderer bossRenderer;

    /// <summary>
    /// Stores the boss health data based on stage/level
    /// </summary>
    private float _bossHPLevel;

    /// <summary>
    /// Shows the boss HP current value
    /// </summary>
    public Text bossHPText;

    /// <summary>
    /// Stores the boss' current HP value
    /// </summary>
    private float _currentBossHP;

    /// <summary>
    /// Boss HP indicator
    /// </summary>
    public Image bossHPImage;

    /// <summary>
    /// HP bar amount taken from the boss per hit
    /// </summary>
    private float _bossHPFillPerTick;

    /// <summary>
    /// The boss name
    /// </summary>
    public GameObject bossNameGO;

    [Header("Word")]

    /// <summary>
    /// Keeps the ObjectPool
    /// </summary>
    public GameObject wordsManager;

    /// <summary>
    /// Container the keeps all word inside
    /// </summary>
    public GameObject wordsContainer;

    /// <summary>
    /// Word index
    /// </summary>
    private int _wordIndex;

    /// <summary>
    /// Word index higher priority
    /// </summary>
    private int _wordIndexHighPriority;

    /// <summary>
    /// Indexes of all words
    /// </summary>
    private Text[] _wordsBossText;

    /// <summary>
    /// Indicator that shows how many words collected
    /// </summary>
    public Image feverBar;

    /// <summary>
    /// Indicator that shows the count down of fever mode
    /// </summary>
    public Image feverGlowIcon;

    /// <summary>
    /// Show when it enters the fever mode
    /// </summary>
    public Image feverRedIcon;

    /// <summary>
    /// Established when calling FeverTime()
    /// When all words in the word container are active, this'll becomes true, otherwise false
    /// </summary>
    private bool _isOnFever;

    /// <summary>
    /// Max progress of fever when player successfully collect all words
    /// </summary>
    private float _valuePerCatch;

    /// <summary>
    /// The fever animation
    /// </summary>
    public Animator feverAnimator;

    /// <summary>
    /// Keeps the transition/animation duration
    /// </summary>
    private float duration;

    /// <summary>
    /// Keeps the menu object
    /// </summary>
    public GameObject menuGO;

    /// <summary>
    /// Reference to GameUI script
    /// </summary>
    private GameUI gameUIScript;

    /// <summary>
    /// Reference to StatePatternEnemyAI script
    /// </summary>
    private StatePatternEnemyAI ai;

    /// <summary>
    /// Will be true when player collide with boss
    /// </summary>
    private bool inCooldown;

    /// <summary>
    /// Will be true once Win or Lose has run, so the fight is decided only once
    /// </summary>
    private bool _isDecided;

    /// <summary>
    /// The damage that will be taken from boss' HP
    /// </summary>
    public float playerDamage = 4f;

    /// <summary>
    /// Color indicator when boss takes damage
    /// </summary>
    private readonly Color32 bossDamagedColor = new Color32(193, 23, 23, 255);

    /// <summary>
    /// Base HP upon loading scene
    /// </summary>
    public float baseBossHP = 176f;

    /// <summary>
    /// When fever mode occured
    /// </summary>
    [Header("Fever")]
    public float feverDuration = 5f;

    /// <summary>
    /// Standby animation name
    /// </summary>
    private readonly string standby = "StandbyFeverAnim";

    /// <summary>
    /// Fever mode animation name
    /// </summary>
    private readonly string fever = "FeverAnim";

    /// <summary>
    /// Collection of animation name and its duration
    /// </summary>
    private Dictionary<string, float> animData = new Dictionary<string, float>();

    /// <summary>
    /// Word indexes getter
    /// </summary>
    public Text[] WordsBossText
    {
        get { return _wordsBossText; }
    }

    /// <summary>
    /// Is is fever time???
    /// </summary>
    public bool IsOnFever
    {
        get { return _isOnFever; }
    }

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    private void Awake()
    {
        // Set in Awake so other objects can use it from their Start and trigger callbacks; a later
        // GameManager replaces the earlier one.
        Instance = this;
    }

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    private void Start()
    {
        // Tweens are not recycled, safe mode is on and only errors are logged.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        // Looked up once; Win, Lose and FeverMode use these references later.
        gameUIScript = FindObjectOfType<GameUI>();
        ai = FindObjectOfType<StatePatternEnemyAI>();

        // If in challenge mode, hide these first
        if (ModeManager.Instance.ModeChoice == Mode.CHALLENGE)
        {
            ChallengeMode();
        }

        // Get all word index
        _wordsBossText = wordsContainer.GetComponentsInChildren<Text>(true);
        // Must run after the word array is filled, since SetupWordsText and SetupFeverIndicator
        // read it.
        SetupGame();
    }

    /// <summary>
    /// Hide the menu and the boss name in challenge mode
    /// </summary>
    private void ChallengeMode()
    {
        menuGO.SetActive(false);
        bossNameGO.SetActive(false);
    }

    /// <summary>
    /// Setup and initialized all necessary variable
    /// </summary>
    private void SetupGame()
    {
        SetupPlayerHearts();
        SetupBossHP();
        SetupWordsText();
        SetupFeverIndicator();
        GetAnimFeverData();
    }

    /// <summary>
    /// Start player's HP
    /// </summary>
    private void SetupPlayerHearts()
    {
        // Holds the index of the last visible heart, not a count. With 3 hearts it goes 2, 1, 0,
        // then -1; at -1 no heart is left and the next hit calls Lose.
        _currentHearts = hearts.Length - 1;
    }

    /// <summary>
    /// Start boss' HP
    /// </summary>
    private void SetupBossHP()
    {
        int index = SceneManager.GetActiveScene().buildIndex;
        // Later scenes in the build get a tougher boss, e.g. base 176 at build index 3 gives 206
        // HP.
        _bossHPLevel = baseBossHP + (index * 10);
        _currentBossHP = _bossHPLevel;
        bossHPText.text = _currentBossHP + "/" + _bossHPLevel;
        // Bar loss per hit is scaled so the bar empties after as many hits as the HP does. With a
        // starting fill of 1, 206 HP and damage 4, that is about 0.0194 per hit.
        _bossHPFillPerTick = bossHPImage.fillAmount / _bossHPLevel * playerDamage;
    }

    /// <summary>
    /// Disable all words
    /// </summary>
    private void SetupWordsText()
    {
        for (int i = 0; i < _wordsBossText.Length; i++)
        {
            _wordsBossText[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Initialize fever mode indicator
    /// </summary>
    private void SetupFeverIndicator()
    {
        // Read before the bar is zeroed on the next line, so the editor fill counts as full. A
        // fill of 1 with 5 words gives 0.2 per correct catch.
        _valuePerCatch = feverBar.fillAmount / _wordsBossText.Length;
        feverBar.fillAmount = 0;
        feverBar.gameObject.SetActive(false);
        feverGlowIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// For boss in taking the targeted words
    /// </summary>
    public int CustomRandom()
    {
        // Fiftyfifty chance
        int roll = Random.Range(1, 11);

        // Random word that will be displayed
        int randomIndex = 0;

        // roll will be 1-3
        if (roll >= 1 && roll <= 3)
        {
            // Roughly 3 in 10 calls pick a random word other than the high priority one; the rest
            // return the word the player needs next. This loop needs at least two words to exit.
            int idx = Random.Range(0, _wordsBossText.Length);

            // Make sure it doesn't have the same index with high priority word index
            while (idx == _wordIndexHighPriority)
            {
                idx = Random.Range(0, _wordsBossText.Length);
            }

            randomIndex = idx;
        }
        // roll will be 4-10
        else if (roll > 3 && roll < 11)
        {
            // It has high priority, because player is currently working on it
            randomIndex = _wordIndexHighPriority;
        }

        return randomIndex;
    }

    /// <summary>
    /// Implement Object Pooling to the word object
    /// </summary>
    /// <param name="word"></param>
    public void CollectAndMatch(Collider2D word)
    {
        // Player collect the correct word
        if (word.gameObject.name == _wordsBossText[_wordIndex].text + "(Clone)")
        {
            // A catch counts only when the pooled object's name is the expected word's text plus
            // Unity's "(Clone)" suffix. Word prefabs must therefore be named exactly like their
            // text.
            FillFever();

            // Reveals the collected word in the boss's word row.
            if (!_wordsBossText[_wordIndex].gameObject.activeInHierarchy)
                _wordsBossText[_wordIndex].gameObject.SetActive(true);

            // Back to the pool
            word.GetComponent<Word>().OnObjectReuse();

            // Reset
            _wordIndexHighPriority = 0;

            // Don't get over the limit
            if (_wordIndex < _wordsBossText.Length)
            {
                // _wordIndex is allowed to reach Length; the completion check below depends on
                // that.
                _wordIndex++;
            }

            // Change high priority
            _wordIndexHighPriority = _wordIndex;
        }
        else // Player collect wrong word
        {
            // The word goes back to the pool on both branches, before progress is reset.
            word.GetComponent<Word>().OnObjectReuse();
            WrongPick();
            EmptyFever();

            // Prevent negative number
            if (_wordIndex > 0)
            {
                // Progress is reset only if there was some. The fever bar is emptied either way.
                DisableWords();
                _wordIndex = 0;
                _wordIndexHighPriority = _wordIndex;
            }
        }

        // Player collects all words
        if (_wordIndex == _wordsBossText.Length)
        {
            // Runs once _wordIndex equals the word count; FeverTime sets it back to 0.
            StartCoroutine(EffectBeforeFever());
        }
    }

    /// <summary>
    /// Simply show a transparency
    /// </summary>
    private void WrongPick()
    {
        SoundManager.Instance.PlayingSound
        ("wrong", SoundManager.Instance.CurrentSoundVol);

        // The indicator is made fully opaque, then faded to transparent over 3 seconds.
        wrongPickIndicatorImage.color = Color.white;
        wrongPickIndicatorImage.DOFade(0, 3);
    }

    /// <summary>
    /// Reset fever bar
    /// </summary>
    private void EmptyFever()
    {
        feverBar.fillAmount = 0;
    }

    /// <summary>
    /// Show and increate fever bar
    /// </summary>
    private void FillFever()
    {
        // Boss Fight and Fever Time images active conditional
        if (!feverBar.IsActive() || !(feverGlowIcon.IsActive()))
            feverBar.gameObject.SetActive(true);
        // Each correct catch adds a fixed share; after all words the fill is back at its editor
        // value.
        feverBar.fillAmount += _valuePerCatch;
    }

    /// <summary>
    /// Get animation data, like animation "name" and "duration"
    /// </summary>
    private void GetAnimFeverData()
    {
        // To prevent exception with UItext that doesn't have an animator
        if (feverAnimator != null)
        {
            // Clip lengths are stored by clip name. The controller must contain clips named
            // "StandbyFeverAnim" and "FeverAnim" for the waits in EffectBeforeFever.
            RuntimeAnimatorController ac = feverAnimator.runtimeAnimatorController;
            for (int i = 0; i < ac.animationClips.Length; i++)
            {
                // No dupes
                if (!animData.ContainsKey(ac.animationClips[i].name))
                    animData.Add(ac.animationClips[i].name, ac.animationClips[i].length);
            }
        }
    }

    /// <summary>
    /// To make it appear in real time
    /// </summary>
    public IEnumerator EffectBeforeFever()
    {
        // The game slows to quarter speed for the fever intro; FeverTime sets it back to 1.
        Time.timeScale = 0.25f;
        // FindGameObjectsWithTag returns only active objects, so only words currently on screen
        // are hidden. No word falls or can be caught until the next round.
        GameObject[] words = GameObject.FindGameObjectsWithTag("Word");
        for (int i = 0; i < words.Length; i++)
        {
            words[i].SetActive(false);
        }
        wordsManager.SetActive(false);
        feverAnimator.SetTrigger("TriggerFeverAnim");
        SoundManager.Instance.PlayingSound
        ("fever", SoundManager.Instance.CurrentSoundVol);

        // Get the animation's duration and multiply it with Time.timeScale
        // to keep it in real time regardless of being slowed
        // or haste by Unity's Time.timeScale
        animData.TryGetValue(standby, out duration);
        // WaitForSeconds counts scaled time, so the scaled wait equals the clip length in real
        // seconds. A 2 s clip gives a 0.5 s wait, which takes 2 real seconds at 0.25. If the name
        // is missing, TryGetValue sets duration to 0.
        yield return new WaitForSeconds(duration * Time.timeScale);
        animData.TryGetValue(fever, out duration);
        // The 0.1 is in scaled time, so FeverTime runs about 0.4 real seconds before the clip
        // ends.
        yield return new WaitForSeconds((duration * Time.timeScale) - 0.1f);

        FeverTime();
    }

    /// <summary>
    /// Basically the event that happen when player on fever mode
    /// </summary>
    private void FeverTime()
    {
        // Normal speed is restored before anything else runs.
        Time.timeScale = 1;
        _isOnFever = true;
        // Progress restarts from the first word for the next round.
        _wordIndex = 0;
        _wordIndexHighPriority = _wordIndex;
        DisableWords();

        // Started by name, so StopCoroutine("FeverMode") can end it.
        StartCoroutine("FeverMode");
    }

    /// <summary>
    /// Fever mode COUNT DOWN
    /// </summary>
    IEnumerator FeverMode()
    {
        float blinkDuration = 1;
        // The boss AI component is switched off for the fever's duration.
        ai.enabled = false;
        feverGlowIcon.gameObject.SetActive(true);
        // SetLoops(-1) makes the glow pulse run until the tween is killed. Each half of the pulse
        // takes 1 second.
        feverGlowIcon.DOFade(0.75f, blinkDuration).SetLoops(-1, LoopType.Yoyo);
        yield return new WaitForSeconds(feverDuration);
        // After feverDuration seconds the fever ends.
        CooldownFever();
    }

    /// <summary>
    /// Disable all words
    /// </summary>
    private void DisableWords()
    {
        for (int i = 0; i < _wordsBossText.Length; i++)
        {
            if (_wordsBossText[i].gameObject.activeInHierarchy)
                _wordsBossText[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the fever bar deplete overtime (duration limit is based on words quantity in the container)
    /// </summary>
    private void CooldownFever()
    {
        _isOnFever = false;

        /// When the fever bar already at depleted stage
        feverBar.DOFillAmount(0, _wordsBossText.Length).OnComplete(
            delegate ()
            {
                feverBar.gameObject.SetActive(false);
                // Words fall again for the next round
                wordsManager.SetActive(true);
            }
        );
        feverGlowIcon.gameObject.SetActive(false);
        // The boss moves and attacks again
        ai.enabled = true;
    }

    /// <summary>
    /// The boss takes damage from the player
    /// </summary>
    public void TakeDamage()
    {
        // A boss already at 0 HP has queued its Win.
        if (_currentBossHP <= 0)
            return;

        // Stops the previous hit's fade so it cannot overwrite the new red flash.
        bossRenderer.DOKill();
        bossRenderer.color = bossDamagedColor; // RED
        bossRenderer.DOColor(Color.white, 0.5f); // to WHITE

        _currentBossHP -= playerDamage;
        bossHPImage.fillAmount -= _bossHPFillPerTick; // Value that will be implemented to the HP Bar
        // Either the HP or the bar reaching zero ends the fight. The text never shows a negative
        // value.
        if (_currentBossHP <= 0 || bossHPImage.fillAmount <= 0)
        {
            _currentBossHP = 0;
        }
        bossHPText.text = _currentBossHP + "/" + _bossHPLevel;

        // Win is called only after the music has faded out over 0.1 seconds.
        if (_currentBossHP <= 0)
        {
            MusicManager.Instance.Source.DOFade(0, 0.1f).OnComplete
            (
                delegate ()
                {
                    Win();
                }
            );
        }
    }

    /// <summary>
    /// The player damaging mechanism, so simple
    /// </summary>
    IEnumerator Hit(Collider2D player)
    {
        // PlayerCollision calls this every frame of contact. The flag makes all contact during the
        // blink cost a single heart.
        if (!inCooldown)
        {
            if (_currentHearts < 0) // Player's HP = 0
            {
                inCooldown = true; // Lose is queued only once
                // Fade out the audio first then show the losing dialog
                MusicManager.Instance.Source.DOFade(0, 0.5f).OnComplete
                (
                    delegate ()
                    {
                        Lose();
                    }
                );
                yield break;
            }

            SoundManager.Instance.PlayingSound("uhh", SoundManager.Instance.CurrentSoundVol);
            // Post-decrement: hides the current heart, then moves the index down.
            hearts[_currentHearts--].SetActive(false);
            SpriteRenderer sprite = player.GetComponent<SpriteRenderer>();
            inCooldown = true; // Activate cooldown
            // 6 loops of 0.5 s each give about 3 seconds of blinking, and the coroutine waits for
            // them. The 1 second fade back to opaque afterwards is not waited on.
            yield return sprite.DOFade(0.4f, 0.5f).SetLoops(6, LoopType.Yoyo).OnComplete
            (
                delegate ()
                {
                    // When the blinking animation is done, show the sprite visual once again
                    sprite.DOFade(1, 1);
                }
            ).WaitForCompletion();
            inCooldown = false; // Deactivate cooldown
        }
        else
        {
            yield break; // Just stop
        }
    }

    /// <summary>
    /// The player takes damage from the boss
    /// </summary>
    public void TakeDamage(Collider2D player)
    {
        // This overload handles damage to the player; TakeDamage() without arguments damages the
        // boss.
        StartCoroutine(Hit(player));
    }

    /// <summary>
    /// Win situation ?
    /// </summary>
    public void Win()
    {
        if (_isDecided)
            return;
        _isDecided = true;

        // In challenge mode nothing is unlocked; finishing the chain loads the congrats scene.
        if (ModeManager.Instance.ModeChoice == Mode.CHALLENGE)
        {
            // All challenge stages have been played
            if (ModeManager.Instance.IsFinished())
            {
                SceneManager.LoadScene("CongratsChallenge");
                // The next challenge starts from the first stage again.
                ModeManager.Instance.ResetStage();
            }
            else
                gameUIScript.ShowWinChallengeDialog();
        }
        else
        {
            // Stages.Count - 1 is the last stage index. Clearing the final stage, or replaying a
            // stage below the highest unlocked one, unlocks nothing and leaves IsCleared false.
            StageData.Instance.IsCleared = true;

            // Unlock the next stage if this was the highest unlocked one and there is a next one
            if (StageData.Instance.Stages.IndexOf(SceneManager.GetActiveScene().name) == StageData.Instance.HighestUnlockedStageID
                && StageData.Instance.HighestUnlockedStageID < StageData.Instance.Stages.Count - 1)
                StageData.Instance.HighestUnlockedStageID++;
            else
                StageData.Instance.IsCleared = false;

            gameUIScript.ShowWinDialog();
            SoundManager.Instance.PlayingSound("win", SoundManager.Instance.CurrentSoundVol);
        }
    }

    /// <summary>
    /// The opposite of Win()
    /// </summary>
    public void Lose()
    {
        if (_isDecided)
            return;
        _isDecided = true;

        if (ModeManager.Instance.ModeChoice == Mode.CHALLENGE)
        {
            // LoadScene completes on a later frame, so the lines after it still run.
            SceneManager.LoadScene("FailedChallenge");
            ModeManager.Instance.ResetStage();
        }
        else
        {
            StageData.Instance.IsCleared = false;
            gameUIScript.ShowLoseDialog();
        }
        // Played in both modes.
        SoundManager.Instance.PlayingSound("lose", SoundManager.Instance.CurrentSoundVol);
    }
}
