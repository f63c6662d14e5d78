// Stand-in for InControl's InputControl (namespace InControl); not the real library.
namespace InControl
{
	/// <summary>One button or axis of a pad. A value set before a frame reads as changed during that frame.</summary>
	public class InputControl
	{
		float _value;
		float _lastFrameValue;
		bool _watched;

		/// <summary>0..1 for buttons, -1..1 for axes.</summary>
		public float Value
		{
			get { return _value; }
		}

		/// <summary>True while the value differs from the one it had at the end of the previous frame.</summary>
		public bool HasChanged
		{
			get { return _value != _lastFrameValue; }
		}

		/// <summary>Sets the value (a test presses or moves the control).</summary>
		public void SetValue(float value)
		{
			_value = value;
			if (!_watched && _value != _lastFrameValue)
			{
				_watched = true;
				Stubs.Engine.afterLateUpdate += _EndFrame;
			}
		}

		void _EndFrame(float deltaTime, float unscaledDeltaTime)
		{
			_lastFrameValue = _value;
			_watched = false;
			Stubs.Engine.afterLateUpdate -= _EndFrame;
		}
	}
}
