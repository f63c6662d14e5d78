using UnityEngine;

/// <summary>
/// Brick picker factory.
/// </summary>
public interface IBrickPickerFactory
{	
	/// <summary>
	/// Init is declared apart from creation, so a factory can be set up once.
	/// </summary>
	void Init();

	IBrickPicker CreateBrickPicker();
}
