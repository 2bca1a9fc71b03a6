namespace Evrifen.Service.Utilities.CollectionModels
{
    /// <summary>
    /// Marks the collection data contracts.
    /// </summary>
    public interface ICollectionModel
    {
    }
}
