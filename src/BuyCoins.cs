/*
 * Coin-pack buttons forward to the shared Purchaser, and AddCoins credits a finished purchase,
 * then refreshes the reward manager's count and every GameManager coin label.
 */
using UnityEngine;

public class BuyCoins : MonoBehaviour
{
    public void Buy50()
    {
        Purchaser purchase = Purchaser.instance;
        purchase.Buy50Coin();
    }
    public void Buy150()
    {
        Purchaser purchase = Purchaser.instance;
        purchase.Buy150Coin();
    }
    public void Buy300()
    {
        Purchaser purchase = Purchaser.instance;
        purchase.Buy300Coin();
    }

    public static void AddCoins(int _coins)
    {
        // Adds to the saved total, which reads as 0 when the key is absent, so a first 50-coin
        // purchase stores 50.
        PlayerPrefs.SetInt(DailyRewardManager.COINS_COLLECTED, PlayerPrefs.GetInt(DailyRewardManager.COINS_COLLECTED) + _coins);
        DailyRewardManager.instance.GetCoinCount();
        foreach (UnityEngine.UI.Text text in GameManager.instance.coinAmount)
        {
            text.text = PlayerPrefs.GetInt(DailyRewardManager.COINS_COLLECTED).ToString();
        }
    }
}
