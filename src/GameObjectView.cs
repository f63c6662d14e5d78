/*
 * Wraps a plain GameObject as a view with no data model behind it.
 */
using UnityEngine;

public class GameObjectView : AbstractDataModelView<int>
{
    public GameObjectView(GameObject skin) : base(null, skin) { }
}
