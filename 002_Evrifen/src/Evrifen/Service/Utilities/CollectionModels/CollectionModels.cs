/*
 * Data-contract classes nest a category list. The root holds an array of elements, and each
 * element wraps one item with a name and an image string. DataMember marks the properties that get
 * serialized.
 */
using System.Runtime.Serialization;

namespace Evrifen.Service.Utilities.CollectionModels
{
    [DataContract]
    public class CategoriesCollectionModel : ICollectionModel
    {
        [DataMember]
        public CategoryElement[] Categories { get; set; }
    }
    [DataContract]
    public class CategoryElement
    {
        [DataMember]
        public CategoryItem Category { get; set; }
    }

    [DataContract]
    public class CategoryItem
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Image { get; set; }

    }
}
