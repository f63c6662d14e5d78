/*
 * Shows one world in the single player list. A locked panel with the medal cost stays up until the
 * world is unlocked and seen, and then a grid of level entries built by ListSelectComponent
 * replaces it. Moves, selection and input flags go to that grid, and its results come back as
 * events. ShowUnlock runs a chain of tweens, each started from the previous step's completion
 * callback, ending in worldUnlockComplete. Live tweens are kept in _tweens so each step and
 * Cleanup can kill them.
 */
using System;
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class WorldSelectListElementComponent : ICleanup
{
	public GameObject skin;

	public event Action<Vector2> noMove;
	public event Action levelUnlockComplete;
	public event Action worldUnlockComplete;
	public event Action select;

	public WorldModel world { get; private set; }
	public SelectModel selected {get{return _GetSelected();}}
	public bool enableInput {set{_SetEnableInput(value);}}

	/// <summary>
	/// Grid layout values passed to ListSelectComponent in UpdateView.
	/// </summary>
	public const int DEFAULT_NUM_COLUMN_ELEMENTS = 5;
	public const int DEFAULT_ROW_SEPARATION = 125;
	public const int DEFAULT_COL_SEPERATION = 440;

	/// <summary>
	/// Minimum gap in seconds between chain sounds. It is also reused as a delay offset in the lock
	/// center and panel tweens.
	/// </summary>
	private const float _TIME_BETWEEN_CHAIN_SOUNDS = 0.2f;

	private ListSelectElementComponent _selectedElement;

	private string[] _controllerIds;

	private int _rowSeparation;
	/// <summary>
	/// Stops the world conditions in UpdateView from passing again once the grid has been built.
	/// </summary>
	private bool _worldUnlockedShown = false;

	private GameObject _lockedElement;

	private float _timeSinceLastChainSound;

	private ListSelectComponent _levelListComponent;
	private List<Tweener> _tweens;


	public WorldSelectListElementComponent(WorldModel worldIn, GameObject parent)
	{
		world = worldIn;
		_tweens = new List<Tweener>();
		skin = Singleton<ResourceManager>.instance.InstantiateByName("WORLD_SELECT_LIST_ITEM", Vector3.zero, parent);
		_lockedElement = WBTools.FindChildByName(skin, "LockedElement");
		Dictionary<string, string> placeholders = new Dictionary<string, string>();
		placeholders.Add("{medalCount}", world.medalCost.ToString());
		WBTools.FindChildByName(_lockedElement, "LockedExplanation").GetComponent<TextMeshProUGUI>().text = Singleton<LanguageManager>.instance.GetById("SINGLE_PLAYER_LEVEL_UNLOCK_TARGET", placeholders);
		UpdateView();
	}

	/// <summary>
	/// The cast holds because UpdateView builds the grid with LevelSelectListElementComponent.
	/// After this runs _tweens is null, so the unlock steps cannot add tweens any more.
	/// </summary>
	public void Cleanup()
	{
		if(_levelListComponent != null)
		{
			foreach(ListSelectElementComponent levelSelectElement in _levelListComponent.listElements)
			{
				((LevelSelectListElementComponent)levelSelectElement).animationComplete -= _HandleLevelUnlockedComplete;
			}
			_levelListComponent.select -= _HandleElementSelected;
			_levelListComponent.Cleanup();
		}
		_CleanTweens();
		_tweens = null;
	}

	/// <summary>
	/// Kills only tweens still active and does not complete them, so their OnComplete callbacks do
	/// not start the next unlock step.
	/// </summary>
	private void _CleanTweens()
	{
		if(_tweens != null)
		{
			foreach(Tweener tween in _tweens)
			{
				if(tween != null && tween.IsActive())
				{
					tween.Kill(false);
				}
			}
			_tweens.Clear();
		}
	}

	public void UpdateView()
	{
		// && binds tighter than ||, so the three world conditions must all hold together, while
		// the debug all trials flag passes the check on its own.
		if(!_worldUnlockedShown && world.unlocked && world.progressModel.seenUnlocked || Settings.debug.allTrialsUnlocked)
		{
			_worldUnlockedShown = true;
			_lockedElement.SetActive(false);
			_levelListComponent = new ListSelectComponent(world.gameModes, WBTools.FindChildByName(skin, "LevelItems"), Vector3.zero, typeof(LevelSelectListElementComponent), false, DEFAULT_NUM_COLUMN_ELEMENTS, DEFAULT_ROW_SEPARATION, DEFAULT_COL_SEPERATION, null);
			_levelListComponent.select += _HandleElementSelected;
		}
	}

	/// <summary>
	/// Needs the grid to exist. It subscribes on each call, and the handler unsubscribes when that
	/// entry reports its animation done.
	/// </summary>
	public void ShowLevelComplete(int levelIndex, bool playAudio)
	{
		LevelSelectListElementComponent component = _levelListComponent.GetListElement(levelIndex) as LevelSelectListElementComponent;
		component.animationComplete += _HandleLevelUnlockedComplete;
		component.AnimateUnlock(playAudio);
	}

	/// <summary>
	/// A move the grid cannot make, or any move while the world is locked or has no grid, is
	/// reported through noMove with the same direction.
	/// </summary>
	public void Move(Vector2 direction)
	{
		if(world.unlocked && _levelListComponent != null)
		{
			bool success = _levelListComponent.Move(direction);
			if(!success)_OnNoMove(direction);
		}else
		{
			_OnNoMove(direction);
		}
	}

	public void SelectSpecificLevel(int index)
	{
		_levelListComponent.Select(index);
	}

	/// <summary>
	/// Makes two passes over the chain links other than the center. The first finds the nearest and
	/// farthest distances. The second scales each link to zero with delay (1 - dist / max) * 0.6.
	/// For example, with max 200 a link at 50 gets 0.45 s and the farthest link starts at 0. The
	/// first link found at the nearest distance gets the completion callback, so the next step
	/// waits for a link that starts last.
	/// </summary>
	public void ShowUnlock()
	{
		GameObject chain = WBTools.FindChildByName(_lockedElement, "Chain");
		GameObject centerChain = WBTools.FindChildByName(chain, "Center");
		Vector3 centerPos = centerChain.transform.localPosition;
		// Distances are rounded to whole units, so the equality test against the minimum below
		// matches exactly. Dividing by the float maximum keeps percent fractional.
		int minDistanceToCenter = int.MaxValue;
		float maxDistanceToCenter = -1;
		bool minDistanceSet = false;

		for(int i = 0; i < chain.transform.childCount; ++i)
		{
			GameObject child = chain.transform.GetChild(i).gameObject;
			if(child != centerChain)
			{
				Vector3 pos = child.transform.localPosition;
				minDistanceToCenter = Mathf.Min(minDistanceToCenter, Mathf.RoundToInt((centerPos - pos).magnitude));
				maxDistanceToCenter = Mathf.Max(maxDistanceToCenter, Mathf.RoundToInt((centerPos - pos).magnitude));
			}
		}

		// Reset so the first chain tween to start plays a sound once Time.time is past 0.2 s.
		_timeSinceLastChainSound = 0f;
		for(int i = 0; i < chain.transform.childCount; ++i)
		{
			GameObject child = chain.transform.GetChild(i).gameObject;
			if(child != centerChain)
			{
				Vector3 pos = child.transform.localPosition;
				int distToCenter = Mathf.RoundToInt((centerPos - pos).magnitude);
				float percent = distToCenter / maxDistanceToCenter;
				Tweener tween = child.transform.DOScale(Vector3.zero, 0.1f).SetDelay((1f - percent) * 0.6f).OnStart(_HandleChainTweenStart);
				if(distToCenter == minDistanceToCenter && !minDistanceSet)
				{
					minDistanceSet = true;
					tween.OnComplete(_HandleChainOutComplete);
				}
				_tweens.Add(tween);
			}
		}
	}

	private void _OnNoMove(Vector2 direction)
	{
		if(noMove != null)
		{
			noMove(direction);
		}
	}

	private void _OnWorldUnlockComplete()
	{
		if(worldUnlockComplete != null)
		{
			worldUnlockComplete();
		}
	}

	private void _OnLevelUnlockComplete()
	{
		if(levelUnlockComplete != null)
		{
			levelUnlockComplete();
		}
	}

	private void _OnSelect()
	{
		if(select != null)
		{
			select();
		}
	}

	private void _HandleElementSelected(SelectModel item, string controllerId)
	{
		_OnSelect();
	}

	/// <summary>
	/// A sound plays only when more than 0.2 s have passed since the last one. With links at 0.0,
	/// 0.1 and 0.3 s after a sound, only the one at 0.3 s plays.
	/// </summary>
	private void _HandleChainTweenStart()
	{
		float time = Time.time;
		if(time > _timeSinceLastChainSound + _TIME_BETWEEN_CHAIN_SOUNDS)
		{
			new RandomAudioEffect(new string[]{"SFX_CHAIN_1", "SFX_CHAIN_2", "SFX_CHAIN_3", "SFX_CHAIN_4"}, 1f, 0f, 0.95f, 1.05f, false, false, true, true).Start();
			_timeSinceLastChainSound = time;
		}
	}

	/// <summary>
	/// The center link's rotate and scale start after 0.3 s and last 0.45 s, ending at 0.75 s. The
	/// fade starts at 0.5 s and lasts 0.25 s, so it ends at the same time. The scale tween's
	/// completion starts the next step.
	/// </summary>
	private void _HandleChainOutComplete()
	{
		_CleanTweens();

		GameObject chain = WBTools.FindChildByName(_lockedElement, "Chain");
		GameObject centerChain = WBTools.FindChildByName(chain, "Center");

		float animTime = 0.45f;
		float delay = 0.3f;

		_tweens.Add(centerChain.GetComponent<Image>().DOFade(0f, animTime - _TIME_BETWEEN_CHAIN_SOUNDS).SetDelay(delay + _TIME_BETWEEN_CHAIN_SOUNDS));
		_tweens.Add(centerChain.transform.DOLocalRotate(Vector3.zero, animTime).SetDelay(delay));
		_tweens.Add(centerChain.transform.DOScale(new Vector3(1.3f, 1.3f), animTime).SetEase(Ease.OutBack).OnComplete(_HandleLockCenterOutComplete).SetDelay(delay).OnStart(_HandleLockCenterOutStart));
	}

	private void _HandleLockCenterOutStart()
	{
		new AudioEffect("SFX_BRICK_SPAWN", 1f, 0f, 1f, false, false, true, true).Start();
		new AudioEffect("SFX_ROOF_PLACED", 1f, 0f, 1f, false, false, true, true).Start();
	}

	/// <summary>
	/// Slides the whole locked panel up 1000 units over 0.5 s after a 0.2 s delay.
	/// </summary>
	private void _HandleLockCenterOutComplete()
	{
		_CleanTweens();

		Vector3 targetPosition = _lockedElement.transform.localPosition;
		_tweens.Add(_lockedElement.transform.DOLocalMove(targetPosition + new Vector3(0, 1000f), 0.5f).OnComplete(_HandleLockedElementOutComplete).SetDelay(_TIME_BETWEEN_CHAIN_SOUNDS));
	}

	/// <summary>
	/// Relies on UpdateView now passing its check so the grid exists. Each entry is placed 1000
	/// units below its spot and slides back up, with starts 0.05 s apart.
	/// </summary>
	private void _HandleLockedElementOutComplete()
	{
		_CleanTweens();

		UpdateView();
		int i = 0;
		foreach(ListSelectElementComponent element in _levelListComponent.listElements)
		{
			GameObject skin = element.skin;
			Vector3 target = skin.transform.localPosition;
			skin.transform.localPosition = target - new Vector3(0, 1000f);
			Tweener tween = skin.transform.DOLocalMove(target, 0.5f).SetDelay(i * 0.05f);
			++i;
			// i is counted after the increment, so this matches the last entry. With 10 entries
			// that entry starts at 0.45 s and ends the unlock.
			if(i == _levelListComponent.listElements.Count)
			{
				tween.OnComplete(_HandleUnlockWorldComplete);
			}
			_tweens.Add(tween);
		}
	}

	private void _HandleLevelUnlockedComplete(LevelSelectListElementComponent levelSelectListElementComponent)
	{
		levelSelectListElementComponent.animationComplete -= _HandleLevelUnlockedComplete;
		_OnLevelUnlockComplete();
	}

	private void _HandleUnlockWorldComplete()
	{
		_CleanTweens();
		_OnWorldUnlockComplete();
	}

	private SelectModel _GetSelected()
	{
		if(_levelListComponent != null)
		{
			return _levelListComponent.selected;
		}
		return null;
	}

	/// <summary>
	/// Only the currently selected level entry gets the input flag.
	/// </summary>
	private void _SetEnableInput(bool val)
	{
		if(_levelListComponent != null)
		{
			LevelSelectListElementComponent element = (LevelSelectListElementComponent)_levelListComponent.GetListElement(_levelListComponent.selectedIndex);
			element.enableInput = val;
		}
	}
}
