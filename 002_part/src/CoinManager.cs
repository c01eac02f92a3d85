using UnityEngine;

/// <summary>
/// Keeps the coin balance under "coins"; purchases, rewards and level-ups add to it, furniture and
/// food take from it.
/// </summary>
public class CoinManager : MonoBehaviour, IGameManager
{
	public ManagerStatus status { get; private set; }

	public int value;

	public void Startup()
	{
		value = PlayerPrefs.GetInt("coins", 0);
		status = ManagerStatus.Started;
	}

	public void AddCoins(int coins)
	{
		value += coins;
		Save();
	}

	public void RemoveCoins(int coins)
	{
		value -= coins;
		Save();
	}

	void Save()
	{
		PlayerPrefs.SetInt("coins", value);
		PlayerPrefs.Save();
	}
}
