/*
 * Turns on the shared FPSTracker counter and appends a subtotal line to its display at intervals.
 * A line is added every 25 bricks, summed over all registered brick-count models, or every 10
 * height units of the tallest registered tower, depending on _useTowerHeight. Between subtotals,
 * the fpsUpdated event tracks the minimum and maximum fps. Each line shows the average, minimum
 * and maximum since the previous line, then resets the extremes. Cleanup unsubscribes and removes
 * the tracker's singleton instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class FPSTrackingView: ICleanup, IUpdatable
{
	/// <summary>
	/// Starts high so the first fps update replaces it. _maxFPS starts at 0 for the same reason.
	/// </summary>
	private float						_minFPS				 = 1000.0f;
	private float						_lastReportedHeight = 0.0f;
	private int							_lastReportedBrickCount = 0;

	private List<TowerHeightModel>		_towerHeightModelsModels = new List<TowerHeightModel> ();
	private List<DataModelInt>			_brickCountModels = new List<DataModelInt>();
	private FPSTracker 					_fpsTracker;
	private float						_lastReportedTotalAccumulatedFPS;
	private uint						_lastReportedTotalFrames;
	private float						_maxFPS;
	//--------------------------------------------------------------------------------
	private string						_subTotals			= "";
	private const float					_HEIGHT_INTERVAL	= 10.0f;
	private const int					_BRICKS_INTERVAL	= 25;
	private bool						_useTowerHeight;

	//--------------------------------------------------------------------------------
	public FPSTrackingView() 
	{
		_fpsTracker = MonoBehaviourSingleton<FPSTracker>.instance;

		_fpsTracker.showFpsCounter = true;
		_fpsTracker.fpsCounterPostfix = "";

		_fpsTracker.fpsUpdated += _HandleFPSUpdated;
		// Baselines taken here make the first subtotal cover only the time since this view was
		// built.
		_lastReportedTotalAccumulatedFPS = _fpsTracker.totalAccumulatedFPS;
		_lastReportedTotalFrames = _fpsTracker.totalFrames;
	}

	//--------------------------------------------------------------------------------
	public void Cleanup()
	{	
		if(_fpsTracker != null)
		{
			_fpsTracker.fpsUpdated -= _HandleFPSUpdated;
		}

		MonoBehaviourSingleton<FPSTracker>.instance.RemoveInstance ();
	}
	
	//--------------------------------------------------------------------------------
	public void AddTowerHeightModel(TowerHeightModel towerHeightModel)
	{
		_towerHeightModelsModels.Add (towerHeightModel);
	}
	
	
	//--------------------------------------------------------------------------------
	public void AddBrickCountModel(DataModelInt brickCountModel)
	{
		_brickCountModels.Add (brickCountModel);
	}

	//--------------------------------------------------------------------------------
	public void Update()
	{
		float maxTowerHeight = 0;

		foreach (TowerHeightModel towerHeightModel in _towerHeightModelsModels) 
		{
			if (towerHeightModel.value > maxTowerHeight) 
			{
				maxTowerHeight = towerHeightModel.value;
			}
		}

		int bricksCount = 0;
		foreach (DataModelInt dataModel in _brickCountModels) 
		{
			bricksCount += dataModel.value;
		}

		if (_useTowerHeight) 
		{
			// Uses a strict comparison and at most one interval per Update. A height exactly at 10
			// logs nothing, and a jump from 0 to 25 logs 10 this frame and 20 on the next.
			if (maxTowerHeight > _lastReportedHeight + _HEIGHT_INTERVAL) 
			{
				_lastReportedHeight = _lastReportedHeight + _HEIGHT_INTERVAL;
				_LogSubtotal (_lastReportedHeight, bricksCount);
			}
		} 
		else 
		{
			// Uses an inclusive comparison, so 25 bricks logs 25. A jump from 0 to 60 logs 25 this
			// frame and 50 on the next.
			if (bricksCount >= _lastReportedBrickCount + _BRICKS_INTERVAL) 
			{
				_lastReportedBrickCount = _lastReportedBrickCount + _BRICKS_INTERVAL;
				_LogSubtotal (Mathf.Round (maxTowerHeight), _lastReportedBrickCount);
			}
		}

	}
	//--------------------------------------------------------------------------------
	private void _LogSubtotal(float height, int brickCount)
	{
		// The average is the growth in accumulated fps divided by the growth in frames. For
		// example, a rise of 600 over 10 frames prints 60.00. With no frames in between, the float
		// division yields NaN or infinity rather than throwing.
		float duration = _fpsTracker.totalAccumulatedFPS - _lastReportedTotalAccumulatedFPS;
		float fpsOverDuration = (float)( _fpsTracker.totalFrames - _lastReportedTotalFrames);

		_lastReportedTotalAccumulatedFPS = _fpsTracker.totalAccumulatedFPS;
		_lastReportedTotalFrames = _fpsTracker.totalFrames;

		float accumulatedFPS = duration / fpsOverDuration;

		string line = "";
		if (_useTowerHeight) 
		{
			line += "Height "+height+" / Bricks "+ brickCount+": ";
		} 
		else 
		{
			line += "Bricks "+ brickCount+" / Height "+height+": ";
		}
		// Each figure is printed with two decimals.
		line += string.Format("{0:F2} ", accumulatedFPS);
		line += string.Format("{0:F2} ", _minFPS);
		line += string.Format("{0:F2}", _maxFPS);

		_subTotals += line + "\n";

		// The full history of lines is sent each time and shown below the counter after two blank
		// lines.
		_fpsTracker.fpsCounterPostfix = "\n\n"+_subTotals;

		// The extremes are reset so the next line covers only its own interval.
		_minFPS = 1000f;
		_maxFPS = 0f;
	}
	//--------------------------------------------------------------------------------
	private void _HandleTowerHeightChanged(float value, float prevValue)
	{
		if (value > _lastReportedHeight + _HEIGHT_INTERVAL) 
		{
			_lastReportedHeight = _lastReportedHeight + _HEIGHT_INTERVAL;
		}		
	}

	//--------------------------------------------------------------------------------
	private void _HandleFPSUpdated(float fps)
	{
		if (fps < _minFPS) 
		{
			_minFPS = fps;
		}

		if (fps > _maxFPS) 
		{
			_maxFPS = fps;
		}
	}

	//--------------------------------------------------------------------------------
}
