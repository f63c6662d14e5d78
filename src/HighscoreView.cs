/*
 * Shows the larger of a stored highscore and the current score on the value labels, and animates
 * only when that shown number changes. It can also reveal a child object named NewHighscore, which
 * is hidden at construction.
 */
using UnityEngine;

public class HighscoreView : LabelViewInt
{
    protected DataModelInt _highscore;
    
    private float _currentValue;
    private GameObject _highscoreMessage;
	
    public HighscoreView(DataModelInt highscore, DataModelInt currentScore, GameObject skin, float updateCooldown = 0) : base(currentScore, skin, updateCooldown)
    {
        _highscore = highscore;
        _highscoreMessage = WBTools.FindChildByName(_skin, "NewHighscore");
        if (_highscoreMessage != null)
        {
            _highscoreMessage.SetActive(false);
        }
        // This call runs after _highscore is set. The same override, called from the base
        // constructor, found _highscore null and skipped.
        _UpdateView();
    }

    public void ShowHighscoreMessage()
    {
        if (_highscoreMessage != null)
        {
            _highscoreMessage.SetActive(true);
        }
    }

    protected override void _UpdateView()
    {
        if (_highscore != null && _dataModel != null)
        {
            float prevValue = _currentValue;
            // Example: highscore 40 and score 25 shows 40, and a score of 41 then shows 41.
            _currentValue = Mathf.Max(_highscore.value, _dataModel.value);

            foreach (TMPro.TextMeshProUGUI label in _labels)
            {
                label.text = _currentValue.ToString();
            }
            if (_currentValue != prevValue)
            {
                _AnimateUpdate();
            }
        }
    }
}
