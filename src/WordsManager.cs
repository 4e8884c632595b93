using UnityEngine;

/// <summary>
/// Keeps the ObjectPool of words and drops one every few seconds. Dropping runs from Update, so it
/// pauses while this object is inactive.
/// </summary>
public class WordsManager : MonoBehaviour
{
    /// <summary>
    /// One prefab per word, in the same order as GameManager's word texts
    /// </summary>
    public GameObject[] wordPrefabs;

    /// <summary>
    /// Where the words fall from
    /// </summary>
    public Transform dropPoint;

    public int poolSizePerWord = 3;
    public float dropInterval = 2f;

    private float _dropTimer;

    void Start()
    {
        for (int i = 0; i < wordPrefabs.Length; i++)
        {
            PoolManager.Instance.CreatePool(wordPrefabs[i], poolSizePerWord, transform);
        }

        // Word.OnObjectReuse puts each word back under this object.
        Word[] words = GetComponentsInChildren<Word>(true);
        for (int i = 0; i < words.Length; i++)
        {
            words[i].TParent = transform;
        }
    }

    void Update()
    {
        _dropTimer += Time.deltaTime;
        if (_dropTimer >= dropInterval)
        {
            _dropTimer = 0;
            // Mostly the word the player needs next, see GameManager.CustomRandom.
            PoolManager.Instance.ReuseObject(wordPrefabs[GameManager.Instance.CustomRandom()], dropPoint.position, Quaternion.identity);
        }
    }
}
