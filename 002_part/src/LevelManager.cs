/*
 * Loads the level table from Managers.Database and keeps level, xp and the next threshold in
 * PlayerPrefs. addXp adds to xp and calls levelUP once xp reaches the threshold. levelUP lists the
 * next level's items in the UI, sets the new threshold, resets xp, pays coins, increments level
 * and shows the splash. ExitLevelUpSplash destroys the listed entries.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour, IGameManager
{
	public GameObject levelUpCanvas;
	public Text levelUpLevel;
	public Text levelUpCoins;
	
	public GameObject ItemsGroupe;
	public GameObject UIItem;
	
	public ManagerStatus status { get; private set; }

	private float _xp;
	private float _xpToLevelUp;
	private List<Level> _levels;
	private int _maxLevel;
	private List<GameObject> _destroyOnExit;
	private Text _UIItemText;
	private Image _UIItemImage;

	public int level { get; private set;}

	public void Startup()
	{
		_levels = Managers.Database.GetLevelList();
		// Since _maxLevel is Count+1, the check level < _maxLevel-1 means level < Count, so with 5
		// levels XP stops counting at level 5.
		_maxLevel = _levels.Count + 1;
		level = PlayerPrefs.GetInt("level",1);
		_xp = PlayerPrefs.GetFloat("xp", 0);
		// With no saved threshold, the current level's own requirement applies.
		_xpToLevelUp = PlayerPrefs.GetFloat("xpToLevelUp", _levels[level - 1].Xp);
		_destroyOnExit = new List<GameObject>();

		status = ManagerStatus.Started;
	}
	
	public void DisplayLevels()
	{
		print("Max level: " + _levels.Count);
		for(int i = 0; i < _levels.Count; i++)
		{
			print("Level: " + _levels[i].Id + " | XP: " + _levels[i].Xp + " | Coins: " + _levels[i].Coins);
		}
	}

	public void addXp(float xp)
	{
		if(level < _maxLevel-1)
		{
			// Example: xp 8, threshold 10, adding 3 gives 11 and levels up; xp resets to 0, so the
			// extra 1 is dropped.
			_xp += xp;
			PlayerPrefs.SetFloat("xp",_xp);
			if(_xp >= _xpToLevelUp)
			{
				levelUP();
			}
		}
	}

	private void levelUP()
	{
		if(level < _maxLevel-1)
		{
			// level is 1-based, so _levels[level] is the next entry: at level 1, index 1 supplies
			// the listed items, the new threshold and the coins.
			for(int i = 0; i < _levels[level].Items.Count; i++)
			{
				GameObject item = Instantiate(UIItem);
				// FindChild finds a direct child by name.
				_UIItemText = item.transform.FindChild("Text").GetComponent<Text>();
				_UIItemImage = item.transform.FindChild("Image").GetComponent<Image>();
				_UIItemText.text = _levels[level].Items[i].Title;
				item.transform.SetParent(ItemsGroupe.transform, false);
				_destroyOnExit.Add(item);
			}
			_xpToLevelUp = _levels[level].Xp;
			PlayerPrefs.SetFloat("xpToLevelUp",_xpToLevelUp);
			_xp = 0;
			PlayerPrefs.SetFloat("xp",_xp);
			Managers.Coin.AddCoins(_levels[level].Coins);
			levelUpCoins.text = _levels[level].Coins.ToString();
			// The reward is read before level is incremented, and the splash shows the new level.
			level++;
			levelUpLevel.text = level.ToString();
			PlayerPrefs.SetInt("level",level);
			levelUpCanvas.SetActive(true);
		}
	}

	public void ExitLevelUpSplash()
	{
		// Removes every item shown since the splash was last closed.
		for(int i = 0; i < _destroyOnExit.Count; i++)
		{
			Destroy(_destroyOnExit[i]);
		}
		_destroyOnExit.Clear();
	}
}
