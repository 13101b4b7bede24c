/*
 * Persistent singleton wallet: AddGold and SpendGold change currentGold and refresh the optional
 * gold text, and SpendGold refuses without any change when the balance is short.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldSystem : MonoBehaviour
{
    public static GoldSystem Instance { get; private set; }

    public int currentGold = 10; // 当前金币数量
    public Text goldText; // UI文本

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        UpdateGoldUI();
    }

    public void AddGold(int amount)
    {
        currentGold += amount;
        UpdateGoldUI();
    }

    /// <summary>
    /// Returns whether the charge happened; with 7 gold, an amount of 10 returns false and leaves
    /// 7, while an amount of 7 leaves 0.
    /// </summary>
    public bool SpendGold(int amount)
    {
        if (currentGold >= amount)
        {
            currentGold -= amount;
            UpdateGoldUI();
            return true;
        }
        return false;
    }

    void UpdateGoldUI()
    {
        if (goldText != null)
        {
            goldText.text = currentGold.ToString();
        }
    }
}
