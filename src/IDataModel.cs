/// <summary>
/// Marks a model holding one value that views, conditions and syncers watch.
/// </summary>
public interface IDataModel
{
}
